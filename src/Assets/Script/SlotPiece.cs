using UnityEngine;

public class SlotPiece : MonoBehaviour
{
    public int slotNumber;
    /// <summary>
    /// 0 when empty, otherwise the pieceNumber of the piece placed in this slot.
    /// </summary>
    public int setPiece;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
