/*
 * Drives one draggable carpet piece: a press on its collider locks other pieces, a release within
 * moveTime rotates it 90 degrees clockwise, and a longer hold lifts it to follow the pointer.
 * Trigger callbacks track which slot it overlaps. On release over the slot whose number equals
 * pieceNumber, with rotation back at Basic, it marks that slot filled, asks CarpetSewing to check
 * the stage and destroys itself; otherwise it returns to its start. In the tutorial only the piece
 * and slot matching tutorialSlotNumber respond.
 */
using DG.Tweening;
using UnityEngine;

public class CarpetSewing_Piece : MonoBehaviour
{
    /// <summary>
    /// Current rotation; placement needs Basic, so a piece that starts rotated must be tapped round
    /// to 0 first.
    /// </summary>
    public AngleType setRotate;
    public int pieceNumber;

    Vector3 mousePosition;
    /// <summary>
    /// 0 idle, 1 pressed but not yet dragging, 2 dragging.
    /// </summary>
    int pressedState;

    float timerCount;
    /// <summary>
    /// Seconds a press must last before it turns into a drag; a shorter press is a tap that
    /// rotates.
    /// </summary>
    static float moveTime = 0.16f;

    Vector3 baseScale;
    /// <summary>
    /// World position taken at Start, where the piece goes back after a wrong drop.
    /// </summary>
    Vector3 basePosition;

    /// <summary>
    /// Number of the slot under the piece, -1 when none.
    /// </summary>
    int currentSlot;
    GameObject currentObj;

    GameObject mainCamera;
    CarpetSewing carpet;

    public enum AngleType
    {
        Basic = 0, // 기본 각도 : 시작 각도
        Right90 = 90, // 오른쪽 90도 : 시계방향 90도
        Right180 = 180, // 오른쪽 180도 : 시계방향 180도
        Right270 = 270, // 오른쪽 270도 : 시계방향 270도
    }

    SpriteRenderer spriteRenderer;

    void Start()
    {
        mainCamera = GameObject.Find("Main Camera");
        carpet = mainCamera.GetComponent<CarpetSewing>();

        spriteRenderer = GetComponent<SpriteRenderer>();
        // Starts fully transparent until FadeIn.
        spriteRenderer.DOFade(0, 0).SetAutoKill();


        baseScale = transform.localScale;
        basePosition = transform.position;
		// A negative z rotation turns the sprite clockwise to match setRotate, so Right90 gives
		// -90 degrees.
		transform.Rotate(Vector3.forward * (float)setRotate * -1);
    }

    void Update()
    {
        if (!carpet.isEnable)
        {
            return;
        }

        // 튜토리얼은 특정 조각만 동작할 수 있도록 한다.
        if ((carpet.GetStage() == 0) && (pieceNumber != carpet.tutorialSlotNumber))
        {
            return;
        }
        
        // 클릭시 떠오르고, 드래그&드랍, 해당 콜라이더 있는지 판단하여 위치 잡기
        if (Input.GetMouseButton(0) && (pressedState == 0) && !carpet.isMoveLock)
		{
			Vector2 clickPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Collider2D hit = Physics2D.OverlapPoint(clickPoint);
            
			// Only a press whose hit collider is this piece's own picks it up.
			if (hit && (hit.gameObject == gameObject))
			{
                // 선택될 수 있는 조각들이 있으면서 또 다른 조각이 선택되려 하면 속도가 느려지거나 선택되지 않아야 한다.
                // Timer을 통해서 그런 문제 해결                
                
                pressedState = 1;

                currentSlot = -1;
                carpet.isMoveLock = true;
                timerCount = 0;

                carpet.playSound(0);
			}
        }
		if (Input.GetMouseButtonUp(0) && (pressedState != 0))
		{
            transform.localScale = baseScale;

            carpet.isMoveLock = false;

            // In the tutorial's rotate step, any release rotates the piece and advances the
            // tutorial.
            if ((carpet.GetStage() == 0) && (!carpet.isSetSlot))
            {
                addAngle();

                GameObject.Find("Tutorial").GetComponent<CarpetSewing_Tutorial>().CallbackBlank();
            }
            else
            {
                if (pressedState == 2)
                {
                    // The drop counts only on the matching slot at zero rotation; the slot's
                    // sortingOrder of 0 later tells CarpetSewing_Slot.FadeOut that it is filled.
                    if (currentSlot == pieceNumber && (int)setRotate == 0)
                    {
                        currentObj.GetComponent<CarpetSewing_Slot>().setPiece = pieceNumber;
                        currentObj.GetComponent<SpriteRenderer>().sortingOrder = 0;
                        carpet.playSound(1);

                        // Destroy takes effect at the end of the frame, so the tutorial callback
                        // below still runs.
                        carpet.checkCorrect();
                        Destroy(gameObject);

                        if ((carpet.GetStage() == 0) && (carpet.isSetSlot))
                        {
                            GameObject.Find("Tutorial").GetComponent<CarpetSewing_Tutorial>().CallbackBlank();
                        }
                    }
                    else
                    {
                        transform.position = basePosition;
                        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    }
                }
                else if(pressedState == 1 && carpet.GetStage() > 0)
                {
                    addAngle();                    
                }
            }

            pressedState = 0;
		}

        // During the tutorial's rotate step a press never turns into a drag.
        if ((carpet.GetStage() == 0) && (!carpet.isSetSlot))
        {
            return;
        }

        if (pressedState == 1)
        {
            timerCount += Time.deltaTime;

            if (timerCount > moveTime)
            {
                transform.localScale = new Vector3(1, 1, 1);

                pressedState = 2;

                gameObject.GetComponent<SpriteRenderer>().sortingOrder = 4;
            }            
        }
        else if(pressedState == 2)
        {          
            mousePosition = Input.mousePosition;
            mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            
            // Lerp with t of 1 returns the target, so the piece snaps to the pointer each frame;
            // assigning a Vector2 sets z to 0.
            transform.position = Vector2.Lerp(transform.position, mousePosition, 1);            
        }
    }

    public void addAngle()
    {
        switch (setRotate)
        {
            case AngleType.Basic:
                setRotate = AngleType.Right90;
                break;
            case AngleType.Right90:
                setRotate = AngleType.Right180;
                break;
            case AngleType.Right180:
                setRotate = AngleType.Right270;
                break;
            case AngleType.Right270:
                setRotate = AngleType.Basic;
                break;
        }

        // The -90 degree turn keeps the transform in step with the enum, which wraps from Right270
        // to Basic.
        transform.Rotate(Vector3.forward * -90);
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "slot")
        {
            currentSlot = coll.gameObject.GetComponent<CarpetSewing_Slot>().slotNumber;

            // 튜토리얼은 특정 조각만 동작할 수 있도록 한다.
            if ((carpet.GetStage() == 0) && (currentSlot != carpet.tutorialSlotNumber))
            {
                currentSlot = -1;
                currentObj = null;
            }
            else
            {
                currentObj = coll.gameObject;
            }
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "slot")
        {
            int exitSlot = coll.gameObject.GetComponent<CarpetSewing_Slot>().slotNumber;

            // Only leaving the recorded slot clears it; leaving a neighbouring slot keeps the
            // current one.
            if (currentSlot == exitSlot)
            {
                currentSlot = -1;
                currentObj = null;
            }
        }
    }

    public void FadeIn()
    {
        // Pieces fade over 1.5 seconds, slots over 1.
        spriteRenderer.DOFade(1, 1.5f).SetEase(Ease.InSine).SetAutoKill();
    }

    public void FadeOut()
    {
        spriteRenderer.DOFade(0, 1.5f).SetEase(Ease.InSine).SetAutoKill();
    }
}
