using UnityEngine;

public class OpenDoorSlot : MonoBehaviour
{
    public GameObject objBlock;

    public int index;
    public int index_x;
    public int index_y;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Returns the number of the OpenDoorButton held in this slot, or -1 when the slot is empty.
    /// </summary>
    public int GetNumberBlock()
    {
        if (objBlock != null)
            return objBlock.GetComponent<OpenDoorButton>().number;

        return -1;
    }
}
