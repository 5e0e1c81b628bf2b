using UnityEngine;

public class Bridge_Slot : MonoBehaviour
{
    public GameObject objBridge;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Shows sprite 0 on both the slot and its linked bridge piece.
    /// </summary>
    public void SetOn()
    {
        gameObject.GetComponent<Bridge_Image>().setSprBridge(0);
        objBridge.GetComponent<Bridge_Image>().setSprBridge(0);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
