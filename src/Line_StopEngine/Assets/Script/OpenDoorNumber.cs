/*
 * Swaps this object's SpriteRenderer sprite to the entry of sprNumber chosen by number whenever
 * SetSprNumber is called.
 */
using UnityEngine;

public class OpenDoorNumber : MonoBehaviour
{
    public Sprite[] sprNumber;
    public int number;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void SetSprNumber()
    {
        // Values 0 to 9 index sprNumber directly, and 12, 14 and 16 map to slots 10, 11 and 12.
        // Any other value leaves the sprite unchanged.
        if (number < 10)
        {
            GetComponent<SpriteRenderer>().sprite = sprNumber[number];
        }
        else if (number == 12)
        {
            GetComponent<SpriteRenderer>().sprite = sprNumber[10];
        }
        else if (number == 14)
        {
            GetComponent<SpriteRenderer>().sprite = sprNumber[11];
        }
        else if (number == 16)
        {
            GetComponent<SpriteRenderer>().sprite = sprNumber[12];
        }
    }
}
