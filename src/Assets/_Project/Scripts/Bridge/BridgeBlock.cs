/*
 * A draggable bridge piece that the player picks up with a press and moves with the mouse, then
 * drops onto a slot. Input is read only while both this block's isEnable and the Bridge component
 * on "Main Camera" allow it. The trigger callbacks record the slot the block currently overlaps.
 * On release the block snaps into that slot and replaces any block already there, then asks Bridge
 * to advance and connect, and locks itself. If no slot is recorded, it returns to where it
 * started.
 */
using UnityEngine;
using System.Text;
using DG.Tweening;

public class BridgeBlock : MonoBehaviour
{
    /// <summary>
    /// A 1-based type: the sprite setters index with typeBlock - 1, and BridgeSlot.GetTypeBlock
    /// uses 0 to mean an empty slot.
    /// </summary>
    public int typeBlock;

    public Sprite[] sprBlock;
    public Sprite[] sprConnectBlock;
    /// <summary>
    /// Index 0 plays on pick-up and index 1 plays on a successful drop.
    /// </summary>
    public AudioClip[] audioClip;

    Vector3 mousePosition;
    bool isPressed;
    /// <summary>
    /// Used as the Lerp factor, so a value of 1 makes the block land exactly on the cursor every
    /// frame.
    /// </summary>
    float moveSpeed = 1f;
    
    AudioSource audioSource;

    /// <summary>
    /// Both values are captured in Start, and a release with no slot restores them.
    /// </summary>
    Vector3 baseScale;
    Vector3 basePosition;

    GameObject currentObject;
    GameObject mainCamera;

    /// <summary>
    /// Cleared once the block is placed, so a placed block cannot be dragged again.
    /// </summary>
    public bool isEnable;

    /// <summary>
    /// Holds -1 while the block overlaps no usable slot, and otherwise holds that slot's
    /// BridgeSlot.index.
    /// </summary>
    int currentSlot = -1;
    int sizeMap = 8;

    // Start is called before the first frame update
    void Start()
    {
        baseScale = transform.localScale;
        basePosition = transform.position;
        audioSource = GetComponent<AudioSource>();
        mainCamera = GameObject.Find("Main Camera");

        isEnable = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(isEnable && mainCamera.GetComponent<Bridge>().isEnable)
        {
            if (Input.GetMouseButtonDown(0) && isPressed == false)
            {
                Vector2 touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // OverlapPoint returns a single collider, so the press selects this block only
                // when that collider belongs to it.
                Collider2D col = Physics2D.OverlapPoint(touchPosition); // 터치한 collider 가져옴.

                if (col && col.gameObject == gameObject)
                {
                    // The enlarged scale is absolute rather than relative to baseScale, and
                    // release sets it back to baseScale.
                    transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);

                    isPressed = true;

                    audioSource.clip = audioClip[0];
                    audioSource.Play();
                }
            }

            if (Input.GetMouseButtonUp(0) && isPressed)
            {
                
                isPressed = false;

                transform.localScale = baseScale;

                if (currentSlot == -1)
                {
                    
                    transform.position = basePosition;
                }
                else
                {
                    transform.position = currentObject.GetComponent<SpriteRenderer>().transform.position;


                    // A slot keeps only one block, so the previous occupant is destroyed before
                    // this one takes its place.
                    if (currentObject.GetComponent<BridgeSlot>().objBlock != null)
                    {
                        Destroy(currentObject.GetComponent<BridgeSlot>().objBlock);
                        currentObject.GetComponent<BridgeSlot>().objBlock = null;
                    }
                    
                    // The slot reference is set before the Bridge calls below, so it already
                    // points at this block when they run.
                    currentObject.GetComponent<BridgeSlot>().objBlock = gameObject;

                    mainCamera.GetComponent<Bridge>().NextNextBlock();

                    audioSource.clip = audioClip[1];
                    audioSource.Play();

                    isEnable = false;

                    mainCamera.GetComponent<Bridge>().startConntectBridge();

                    // Stage 0 is the tutorial, and each drop there advances the tutorial by one
                    // step.
                    if (mainCamera.GetComponent<Bridge>().stage == 0)
                    {
                        GameObject.Find("Tutorial").GetComponent<Bridge_Tutorial>().CallbackBlank();
                    }
                }
            }


            if (isPressed)
            {
                mousePosition = Input.mousePosition;
                mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // With t = 1 the Lerp returns the cursor's x and y. The implicit conversion back
                // to Vector3 sets z to 0.
                transform.position = Vector2.Lerp(transform.position, mousePosition, moveSpeed);
            }
        }

        
        
    }


    /// <summary>
    /// This only stores the type. The sprite changes only when SetSprBlock or SetSprConnectBlock is
    /// called.
    /// </summary>
    public void SetTypeBlock(int index)
    {
        typeBlock = index;
    }

    public void SetSprBlock()
    {
        // For example, typeBlock 3 selects sprBlock[2].
        GetComponent<SpriteRenderer>().sprite = sprBlock[typeBlock - 1];
    }

    public void SetSprConnectBlock()
    {
        GetComponent<SpriteRenderer>().sprite = sprConnectBlock[typeBlock - 1];
    }

    /// <summary>
    /// The slot is cleared only if the block leaves the slot it remembers, so leaving an older slot
    /// after touching a new one keeps the new one.
    /// </summary>
    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "slot")
        {
            int index = coll.gameObject.GetComponent<BridgeSlot>().index;

            if(currentSlot == index)
            {
                currentSlot = -1;
                currentObject = null;
            }
        }

    }

    /// <summary>
    /// This runs on every physics step while slots overlap, so the last non-hurdle slot reported
    /// wins. Hurdle slots are never recorded and cannot receive a drop.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll)
    {
        if(coll.gameObject.tag == "slot")
        {
            if(coll.gameObject.GetComponent<BridgeSlot>().isHurdle == false)
            {
                currentSlot = coll.gameObject.GetComponent<BridgeSlot>().index;
                currentObject = coll.gameObject;
            } 
        }
    }

    /// <summary>
    /// Splits currentSlot into column j and row i. For example, 19 gives j = 19 % 8 = 3 and i = (19
    /// - 3) / 8 = 2, which builds "Bridge_Slot_3_2(Clone)".
    /// </summary>
    private string getBlockName()
    {
        int j = currentSlot % sizeMap;
        int i = (currentSlot - j) / sizeMap;

        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("Bridge_Slot_{0}_{1}(Clone)", j, i);
        
        return sb.ToString(); ;
    }
}
