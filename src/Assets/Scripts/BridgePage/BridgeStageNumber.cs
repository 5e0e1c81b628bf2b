/*
 * Shows one stage number as an on or off sprite, taken from two parallel arrays at position
 * number-1.
 */
using UnityEngine;

public class BridgeStageNumber : MonoBehaviour
{
    public Sprite[] sprOffNumber;
    public Sprite[] sprOnNumber;
    public SpriteRenderer spriteRenderer;
    public int number;

    // Use this for initialization
    void Start ()
    {

    }
    

    /// <summary>
    /// Stores the number so that later SetNumber(bool) calls can switch state without passing it
    /// again.
    /// </summary>
    public void SetNumber(bool isOn, int _number)
    {
        number = _number;
        SetNumber(isOn);
    }

    public void SetNumber(bool isOn)
    {
        if (isOn)
        {
            // The number is 1-based. A number of 0, or one past the array length, throws.
            spriteRenderer.sprite = sprOnNumber[number - 1];
        }
        else
        {
            spriteRenderer.sprite = sprOffNumber[number - 1];
        }
    }
}
