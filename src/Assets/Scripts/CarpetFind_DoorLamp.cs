using UnityEngine;
using UnityEngine.UI;

public class CarpetFind_DoorLamp : MonoBehaviour
{
    public Sprite[] sprLamp;

    public int index = 0;

    // Use this for initialization
    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// Turning the light off always resets index to 0. Turning it on uses whatever index holds, so
    /// index must stay within sprLamp.
    /// </summary>
    public void SetSprLamp(bool isLight)
    {
        if (isLight == false)
        {
            index = 0;
        }

        GetComponent<SpriteRenderer>().sprite = sprLamp[index];
    }
}
