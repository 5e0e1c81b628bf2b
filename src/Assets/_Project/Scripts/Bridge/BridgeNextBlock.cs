using UnityEngine;

public class BridgeNextBlock : MonoBehaviour
{
    public int typeBlock;

    public Sprite[] sprBlock;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetTypeBlock(int index)
    {
        typeBlock = index;
        // typeBlock is 1-based: type 1 shows sprBlock[0], and 0 would throw.
        GetComponent<SpriteRenderer>().sprite = sprBlock[typeBlock - 1];
    }
}
