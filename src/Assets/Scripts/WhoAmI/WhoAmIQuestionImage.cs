using UnityEngine;

public class WhoAmIQuestionImage : MonoBehaviour
{
    public Sprite[] sprImage;

    /// <summary>
    /// Stages beyond the sprite list keep the previous sprite.
    /// </summary>
    public void setSprImage(int stage)
    {
        if (stage < sprImage.Length)
        {
            this.GetComponent<SpriteRenderer>().sprite = sprImage[stage];
        }
    }
}
