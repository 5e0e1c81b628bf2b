using UnityEngine;

public class BridgeStartBlock : MonoBehaviour
{
    public Sprite[] sprBlock;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// isConnect indexes sprBlock directly, so it must be within the array.
    /// </summary>
    public void SetSprBlock(int isConnect)
    {
        GetComponent<SpriteRenderer>().sprite = sprBlock[isConnect];
    }
}
