/*
 * Makes one tray tile draggable with the mouse and seats it in an OpenDoorSlot, moving or evicting
 * any tile already there. The slot under the tile is tracked through trigger callbacks, and the
 * tile follows the mouse while the button is held. On release it either snaps into the tracked
 * slot and makes the OpenDoor on "Main Camera" check the board, or it returns to its start
 * position. Tile and slot point at each other through setObjSlot and objBlock, and each move
 * updates both links together.
 */
using UnityEngine;
using UnityEngine.Events;

public class OpenDoorButton : MonoBehaviour
{
    public int number;
    public Sprite[] sprButton;
    public AudioClip[] audioClip;

    private Vector3 mousePosition;
    private float moveSpeed = 1.0f;
    private bool isPressed;
    private Vector3 baseScale;
    private Vector3 basePosition;
    private SpriteRenderer spriteRenderer;

    private GameObject currentObject;
    /// <summary>
    /// Index of the slot the tile currently overlaps, -1 when none; cleared at each press and
    /// refreshed by OnTriggerStay2D.
    /// </summary>
    private int currentSlot = -1;
    /// <summary>
    /// True while the tile is seated in a slot, which keeps the idle and hover sprite updates off
    /// it.
    /// </summary>
    private bool isSlot;
    /// <summary>
    /// Slot this tile is seated in; that slot's objBlock points back at this tile.
    /// </summary>
    private GameObject setObjSlot;

    /// <summary>
    /// Slot the tile was lifted from, set at press time; when non-null, a drop on an occupied slot
    /// swaps tiles instead of evicting one.
    /// </summary>
    private GameObject objSwappingSlot;

    private AudioSource audioSource;

    private GameObject mainCamera;
    private OpenDoor openDoor;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        baseScale = transform.localScale;
        basePosition = transform.position;
        audioSource = GetComponent<AudioSource>();
        mainCamera = GameObject.Find("Main Camera");

        openDoor = mainCamera.GetComponent<OpenDoor>();
        
    }

    public void SetSprImage()
    {
        if(spriteRenderer)
        {
            spriteRenderer.sprite = sprButton[GetSprIndex(0)];
        }
    }

    /// <summary>
    /// Sprites come in groups of three per tier, by type 0 idle, 1 hovered, 2 pressed, so sprButton
    /// needs nine entries. Example: tier 1 while pressed gives 1 * 3 + 2 = 5. Without an OpenDoor
    /// reference the tier counts as 0.
    /// </summary>
    int GetSprIndex(int type)
    {
        int add = 0;

        if (openDoor)
        {
            add = openDoor.GetCurrentTier();
        }

        return add * 3 + type;
    }

    // Update is called once per frame
    void Update()
    {
        if(openDoor.isEnable == false)
        {
            return;
        }

        if(openDoor.GetStage() == 0)
        {
            if(openDoor.tutorialMoveEnableNumber != number)
            {
                return;
            }
        }

        Vector2 mousePos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
        var mouse = Physics2D.OverlapPoint(mousePos);

        // An unseated, unpressed tile falls back to the idle sprite each frame; the hover branch
        // below can replace it.
        if(isPressed == false && isSlot == false)
        {
            spriteRenderer.sprite = sprButton[GetSprIndex(0)];
        }

        if (Input.GetMouseButtonDown(0) && isPressed == false)
        {
            currentSlot = -1;
            if (mouse && mouse.gameObject == gameObject)
            {
                audioSource.clip = audioClip[0];
                audioSource.Play();

                transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                isPressed = true;
                isSlot = false;

                spriteRenderer.sprite = sprButton[GetSprIndex(2)];

                openDoor.isSwapping = false;

                if(setObjSlot != null)
                {
                    // setObjSlot's objBlock is this tile itself, so the chain resolves to the slot
                    // being left.
                    objSwappingSlot = setObjSlot.GetComponent<OpenDoorSlot>().objBlock.GetComponent<OpenDoorButton>().setObjSlot;
                }
                else
                {
                    objSwappingSlot = null;
                }
            }
        }
        else if(isPressed == false && isSlot == false && mouse && mouse.gameObject == gameObject)
        {
            spriteRenderer.sprite = sprButton[GetSprIndex(1)];
        }

        if (Input.GetMouseButtonUp(0) && isPressed == true)
        {
            isPressed = false;
            transform.localScale = baseScale;

            // Released over no slot: the tile returns to the tray and frees any slot it held.
            if(currentSlot == -1)
            {
                InitButton();
            }
            else if(currentObject)
            {
                if (currentObject.GetComponent<OpenDoorSlot>().objBlock != null)
                {
                    // 중간에 놓는게 아닌 슬롯에 놓을 때 Swapping이 아닐때
                    if (objSwappingSlot == null)
                    {
                        currentObject.GetComponent<OpenDoorSlot>().objBlock.GetComponent<OpenDoorButton>().setObjSlot = null;
                        currentObject.GetComponent<OpenDoorSlot>().objBlock.GetComponent<OpenDoorButton>().InitButton();
                        currentObject.GetComponent<OpenDoorSlot>().objBlock = null;
                        openDoor.isSwapping = true;
                    }
                    // Swapping 일 때
                    else if(objSwappingSlot != null)
                    {
                        objSwappingSlot.GetComponent<OpenDoorSlot>().objBlock = currentObject.GetComponent<OpenDoorSlot>().objBlock;
                        currentObject.GetComponent<OpenDoorSlot>().objBlock.transform.position = objSwappingSlot.transform.position;
                        currentObject.GetComponent<OpenDoorSlot>().objBlock.GetComponent<OpenDoorButton>().setObjSlot = objSwappingSlot;
                        openDoor.isSwapping = true;
                    }
                }
                // 중간에 놓았을때
                else if(setObjSlot != null)
                {
                    setObjSlot.GetComponent<OpenDoorSlot>().objBlock = null;
                    setObjSlot = null;
                }

                transform.position = currentObject.GetComponent<SpriteRenderer>().transform.position;
                currentObject.GetComponent<OpenDoorSlot>().objBlock = gameObject;
                isSlot = true;
                setObjSlot = currentObject;

                audioSource.clip = audioClip[1];
                audioSource.Play();

                // Every drop into a slot triggers a board check, including drops that swap or
                // evict.
                mainCamera.SendMessage("checkCorrect");

                // Tutorial
                if(openDoor.GetStage() == 0)
                {
                    GameObject.Find("Tutorial").GetComponent<OpenDoor_Tutorial>().CallbackBlank();
                }
            }
        }

        if (isPressed == true)
        {
            mousePosition = Input.mousePosition;
            mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // With moveSpeed 1, Lerp returns the mouse point itself, so the tile tracks the cursor
            // exactly.
            transform.position = Vector2.Lerp(transform.position, mousePosition, moveSpeed);
        }
    }

    /// <summary>
    /// Also frees the slot the tile sat in, so calling this on a seated tile leaves that slot
    /// empty.
    /// </summary>
    public void InitButton()
    {
        transform.position = basePosition;
        isSlot = false;
        SetSprImage();
        isPressed = false;

        if(setObjSlot != null)
        {
            setObjSlot.GetComponent<OpenDoorSlot>().objBlock = null;
            setObjSlot = null;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if(coll.gameObject.tag == "slot")
        {
            int index = coll.gameObject.GetComponent<OpenDoorSlot>().index;
            // Leaving a slot drops the target only if it is the slot last recorded, the tile is
            // unseated and no swap is in progress.
            if (currentSlot == index && isSlot == false && openDoor.isSwapping == false)
            {
                currentSlot = -1;
                currentObject = null;
            }
        }
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        if(coll.gameObject.tag == "slot")
        {
            // Runs every physics step while overlapping; when two slots overlap the tile, the one
            // reported last wins.
            currentSlot = coll.gameObject.GetComponent<OpenDoorSlot>().index;
            currentObject = coll.gameObject;
        }
    }
}
