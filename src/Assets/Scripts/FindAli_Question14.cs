/*
 * Shows the sprite at index on this object's SpriteRenderer, skipping indexes past the array's
 * end.
 */
using UnityEngine;

public class FindAli_Question14 : MonoBehaviour
{
    public Sprite[] sprImage;

    public void SetSprImage(int index)
    {
        if (index < sprImage.Length)
        {
            this.GetComponent<SpriteRenderer>().sprite = sprImage[index];
        }
    }
}
