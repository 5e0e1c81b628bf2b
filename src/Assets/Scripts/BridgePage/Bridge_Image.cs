/*
 * Sets a SpriteRenderer's sprite to one entry of an inspector-assigned sprite list, chosen by
 * index.
 */
using UnityEngine;

public class Bridge_Image : MonoBehaviour
{
    public enum SlotType
    {
        Stage,
        Bridge,
        Cartoon
    }

    public SlotType typeSlot;
    public Sprite[] sprImage;
    public SpriteRenderer spriteRenderer;

    // Use this for initialization
    void Start ()
    {

    }

    public void setSprBridge(int index)
    {
        // A missing renderer, or an index at or past the end of the array, leaves the current
        // sprite in place.
        if (spriteRenderer && index < sprImage.Length)
        {
            spriteRenderer.sprite = sprImage[index];
        }
    }

    // Update is called once per frame
    void Update ()
    {

    }
}
