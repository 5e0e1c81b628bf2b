/*
 * A grid cell that holds a reference to at most one placed block and a hurdle flag. It scales in
 * from zero on Start, reports the type of its block with 0 meaning empty, and switches that block
 * between its normal and connected sprites.
 */
using UnityEngine;
using DG.Tweening;

public class BridgeSlot : MonoBehaviour
{
    public int index;
    public int delay;

    public bool isHurdle;

    /// <summary>
    /// BridgeBlock assigns this on a drop and destroys the previous block first.
    /// </summary>
    public GameObject objBlock;
    public GameObject objHurdle;

    // Start is called before the first frame update
    void Start()
    {
        // From() animates from zero up to the current scale. The start is staggered by delay, so a
        // delay of 3 starts after 0.3 s.
        transform.DOScale(new Vector3(0,0,0), 0.8f).From()
                .SetDelay(0.1f * delay);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public int GetTypeBlock()
    {
        if(objBlock!= null)
        {
            return objBlock.GetComponent<BridgeBlock>().typeBlock;
        }
        else
        {
            return 0;
        }
    }

    public void SetBlockSpr(bool isConnect)
    {
        // Unity's object-to-bool test is also false for a destroyed block, so nothing happens in
        // that case.
        if(objBlock)
        {
            if (isConnect)
            {
                objBlock.GetComponent<BridgeBlock>().SetSprConnectBlock();
            }
            else
            {
                objBlock.GetComponent<BridgeBlock>().SetSprBlock();
            }
        }
    }
}
