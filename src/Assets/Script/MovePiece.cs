/*
 * Implements drag and drop for one puzzle piece. A press on the piece's collider starts a drag
 * that follows the mouse. Slot triggers record the hovered slot in currentSlot, and release either
 * places the piece into that slot or sends it home. Each SlotPiece.setPiece stores which piece
 * fills the slot, and each piece's slotIndex stores its slot (0 means home); both sides are
 * updated on every move, including swaps. After each release it asks LostMemory to re-check
 * whether all slots are full. In stage 0 it only responds for the tutorial's chosen piece and
 * slot.
 */
using UnityEngine;
using System.Text;
using DG.Tweening;

public class MovePiece : MonoBehaviour
{
    /// <summary>
    /// 0 means the piece sits at its home position; otherwise it holds the slotNumber it occupies.
    /// </summary>
    public int slotIndex;
    /// <summary>
    /// Compared with each slot's 1-based number when scoring, and stored in SlotPiece.setPiece.
    /// </summary>
    public int pieceNumber;
    /// <summary>
    /// Must equal LostMemory's gameType for this piece's group so the slot and piece names it
    /// builds resolve.
    /// </summary>
    public int slotType = 1;
    public Sprite[] sprCartoons;

    private Vector3 mousePosition;
    /// <summary>
    /// At 1.0 the Lerp in Update lands exactly on the mouse point.
    /// </summary>
    private float moveSpeed = 1.0f; //오브젝트 이동 Speed
    private bool isPressed;
    private Vector3 baseScale;
    private Vector3 basePosition;
    /// <summary>
    /// Slot the piece is hovering over, set by trigger events; 0 means none or, in the tutorial, a
    /// slot that is not allowed.
    /// </summary>
    private int currentSlot;
    private StringBuilder strSlotName;
    private StringBuilder strCartoonName;
    private GameObject mainCamera;
    private LostMemory lostMemory;
    private SpriteRenderer spriteRenderer;

    // Start is called before the first frame update
    void Start()
    {
        mainCamera = GameObject.Find("Main Camera");
        lostMemory = mainCamera.GetComponent<LostMemory>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        strSlotName = new StringBuilder();
        strCartoonName = new StringBuilder();

        baseScale = transform.localScale;
        // The home position is overwritten by SetCartoonStage each round.
        basePosition = transform.position;
    }

    private string GetSlotStrName(int slot)
    {
        strSlotName.Length = 0;
        strSlotName.AppendFormat("Slot_T{0}_{1}", slotType, slot);
        Debug.Log("GetSlotStrName:" + strSlotName.ToString());
        return strSlotName.ToString();
    }

    private string GetCartoonStrName(int piece)
    {
        strCartoonName.Length = 0;
        strCartoonName.AppendFormat("Cartoon_T{0}_{1}", slotType, piece);
        return strCartoonName.ToString();
    }

    /// <summary>
    /// Sets the round's sprite and home position. z is set to 10 for the home position. It does
    /// nothing until Start has cached the SpriteRenderer.
    /// </summary>
    public void SetCartoonStage(int index, float x, float y)
    {
        if (spriteRenderer)
        {
            spriteRenderer.sprite = sprCartoons[index];
            transform.position = new Vector3(x, y, 10);
            basePosition = transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // LostMemory.isEnable gates all dragging.
        if (lostMemory.isEnable == false) return;

        if(lostMemory.GetStage() == 0)
        {
            //tutorialPieceNumber 초기값 0
            if(lostMemory.tutorialPieceNumber != pieceNumber)
            {
                //드레그 조작 불가
                return;
            }
        }
        if (Input.GetMouseButtonDown(0) && isPressed == false)
        {
            currentSlot = 0;

            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Collider2D touchedCollider = Physics2D.OverlapPoint(touchPos);

            // Only the piece whose own collider is under the pointer starts a drag, so one click
            // moves at most one piece.
            if (touchedCollider && touchedCollider.gameObject == gameObject)
            {
                //타입별 스케일 변경
                if(slotType == 1)
                {
                    // Type 1 pieces grow by 0.1 while held, and other types shrink by 0.1; release
                    // restores baseScale.
                    transform.localScale = new Vector3(0.1f, 0.1f, 0.1f) + baseScale;
                }
                else
                {
                    transform.localScale = baseScale - new Vector3(0.1f, 0.1f, 0.1f);
                }
                isPressed = true;
                //드래그시 맨앞에 보이도록 처리(조각).
                GetComponent<SpriteRenderer>().sortingOrder = 3;

                mainCamera.GetComponent<LostMemory>().PlayAudio(0);
            }
        }
        if (Input.GetMouseButtonUp(0) && isPressed == true)
        {
            isPressed = false;
            transform.localScale = baseScale;

            // currentSlot above 0 means the pointer was released over a valid slot.
            if (currentSlot > 0) //퍼즐 조각 이동
            {
                //--> 퍼즐조각이 슬롯에 이미 놓여진 상태에서 다른 slot에 배치시 --> 두 위치를 교환하도록 처리
                GameObject slot = GameObject.Find(GetSlotStrName(currentSlot));

                // The piece comes from home. Any piece already in the target slot is sent home via
                // InitSlot, and this piece's number then overwrites the slot's setPiece.
                if (slotIndex == 0)
                {
                    //교환할 퍼즐 조각 있는지 확인
                    GameObject backSlot = GameObject.Find(GetSlotStrName(currentSlot));
                    int backSetPiece = backSlot.GetComponent<SlotPiece>().setPiece;

                    if (backSetPiece > 0)
                    {
                        GameObject backCartoon = GameObject.Find(GetCartoonStrName(backSetPiece));
                        backCartoon.GetComponent<MovePiece>().InitSlot();
                    }

                    transform.position = slot.transform.position;

                    //타입별 스케일 변경
                    if (slotType == 2)
                    {
                        // Types 2 and 3 use a fixed scale inside a slot; type 1 keeps baseScale.
                        transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                    else if (slotType == 3)
                    {
                        transform.localScale = new Vector3(0.75f, 0.75f, 1f);
                    }
                    slotIndex = currentSlot;
                    GetComponent<SpriteRenderer>().sortingOrder = 1;
                    slot.GetComponent<SlotPiece>().setPiece = pieceNumber;
                }
                else
                {
                    //기존 Slot의 set piece value 0 입력.
                    GameObject backSlot = GameObject.Find(GetSlotStrName(slotIndex));
                    //교환시 옮겨갈 슬롯에 있던 조각은 이 조각이 있던 슬롯으로 이동
                    GameObject goSlot = GameObject.Find(GetSlotStrName(currentSlot));
                    // Piece number currently in the target slot, or 0 if it is empty.
                    int logPiece = goSlot.GetComponent<SlotPiece>().setPiece;

                    if (logPiece == 0)
                    {
                        // A move to an empty slot frees the old slot and claims the new one.
                        backSlot.GetComponent<SlotPiece>().setPiece = 0;

                        goSlot.GetComponent<SlotPiece>().setPiece = pieceNumber;

                        transform.position = goSlot.transform.position;

                        //타입별 스케일 변경
                        if (slotType == 2)
                        {
                            transform.localScale = new Vector3(1f, 1f, 1f);
                        }
                        else if(slotType == 3)
                        {
                            transform.localScale = new Vector3(0.75f, 0.75f, 1f);
                        }

                        slotIndex = currentSlot;
                        GetComponent<SpriteRenderer>().sortingOrder = 1;
                    }
                    else
                    {
                        // Swap: the occupant moves into this piece's old slot and takes that
                        // slotNumber, and this piece takes the target slot. Dropping on its own
                        // slot makes logPiece equal pieceNumber, so both steps act on this piece
                        // and it ends where it started.
                        GameObject goCartoon = GameObject.Find(GetCartoonStrName(logPiece));

                        backSlot.GetComponent<SlotPiece>().setPiece = logPiece;
                        goCartoon.transform.position = backSlot.transform.position;
                        goCartoon.GetComponent<MovePiece>().slotIndex = backSlot.GetComponent<SlotPiece>().slotNumber;

                        goCartoon.GetComponent<SpriteRenderer>().sortingOrder = 1;
                        GetComponent<SpriteRenderer>().sortingOrder = 1;

                        goSlot.GetComponent<SlotPiece>().setPiece = pieceNumber;

                        transform.position = goSlot.transform.position;

                        //타입별 스케일 변경
                        if (slotType == 2)
                        {
                            transform.localScale = new Vector3(1f, 1f, 1f);
                        }
                        else if (slotType == 3)
                        {
                            transform.localScale = new Vector3(0.75f, 0.75f, 1f);
                        }

                        slotIndex = currentSlot;
                    }
                }

                mainCamera.GetComponent<LostMemory>().PlayAudio(1);

                //튜토리얼 처리
                if (lostMemory.GetStage() == 0)
                {
                    //퍼즐 배치됨
                    if (lostMemory.isSetSlot == true)
                    {
                        // A tutorial step waiting for a placement advances here.
                        GameObject.Find("Tutorial").GetComponent<LostMemory_Tutorial>().CallbackBlank();
                    }

                }
            }
            else    //슬롯 밖에 놓은 퍼즐 조각
            {
                //--> 해당 퍼즐 조각 위치 되돌리기.
                //--> 만약, slotIndex 값이 0 이 아니라면, 해당 Slot의 값도 0으로 처리
                GameObject slot = GameObject.Find(GetSlotStrName(slotIndex));


                // Back at home, the piece gets sorting order 2, between dragging (3) and slotted
                // (1).
                transform.position = basePosition;
                slotIndex = 0;
                GetComponent<SpriteRenderer>().sortingOrder = 2;

                if (slot)
                {
                    slot.GetComponent<SlotPiece>().setPiece = 0;
                }

                //튜토리얼 처리
                if (lostMemory.GetStage() == 0)
                {
                    //퍼즐 해제됨
                    if (lostMemory.isSetSlot == false)
                    {
                        // A tutorial step waiting for a removal advances here.
                        GameObject.Find("Tutorial").GetComponent<LostMemory_Tutorial>().CallbackBlank();
                    }

                }
            }

            // Runs after every release, so the confirm button tracks whether all slots are filled.
            lostMemory.CheckFullSlot();
        }

        if (isPressed == true)
        {
            mousePosition = Input.mousePosition;
            mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Assigning a Vector2 sets z to 0 while dragging.
            transform.position = Vector2.Lerp(transform.position, mousePosition, moveSpeed);
        }
    }

    /// <summary>
    /// Sends the piece home at its base scale. The slot it held is not cleared here; callers do
    /// that.
    /// </summary>
    public void InitSlot()
    {
        transform.position = basePosition;
        transform.localScale = baseScale;
        slotIndex = 0;
        GetComponent<SpriteRenderer>().sortingOrder = 2;
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "slot")
        {
            // Entering a slot makes it the drop target; in the tutorial, any slot other than
            // tutorialSlotNumber is treated as none.
            currentSlot = coll.gameObject.GetComponent<SlotPiece>().slotNumber;

            //튜토리얼시 특정 번호만 처리
            if(lostMemory.GetStage() == 0)
            {
                if(currentSlot != lostMemory.tutorialSlotNumber)
                {
                    currentSlot = 0;
                }
            }
            Debug.Log("OnTriggerEnter2D: " + currentSlot);
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "slot")
        {
            int currentSlot2 = coll.gameObject.GetComponent<SlotPiece>().slotNumber;

            Debug.Log("OnTriggerExit2D: " + currentSlot2);
            // Only leaving the tracked slot clears it. For example, entering slot 3 and then
            // leaving slot 2 keeps 3 as the target.
            if (currentSlot == currentSlot2)
            {
                currentSlot = 0;
            }
        }
    }
}
