using UnityEngine;
using UnityEngine.UI;

public class CarpetFind_Door : MonoBehaviour
{
    public Sprite sprOpenDoor;

    // Use this for initialization
    void Start ()
    {
		
    }
	
	// Update is called once per frame
	void Update ()
    {
		
    }

    /// <summary>
    /// Needs a SpriteRenderer on this object. Nothing here restores the closed sprite, so the swap
    /// is one-way.
    /// </summary>
    public void SetSprOpenDoor()
    {
        GetComponent<SpriteRenderer>().sprite = sprOpenDoor;
    }
}
