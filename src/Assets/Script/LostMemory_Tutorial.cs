/*
 * Scripts the LostMemory tutorial as a numbered sequence. StartTutorial sets countTutorial to 1,
 * and each CallbackBlank runs the step for the current count and then increments it. Steps unlock
 * one piece and one target slot on LostMemory at a time, move the guiding finger, and start or
 * stop a TutorialTimer. MovePiece calls CallbackBlank when the expected placement or removal
 * happens in stage 0, and LostMemory.nextStage calls it once the tutorial round is scored. Steps
 * that wait for a tween call back through it as well, as StartDelayToToturail does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class LostMemory_Tutorial : MonoBehaviour
{
    public GameObject prefabPointLine;
    /// <summary>
    /// Holds one blinking marker per tutorial cartoon. It has four entries, so objCartoon must not
    /// have more than four.
    /// </summary>
    GameObject[] objPointLine;

    public GameObject[] objCartoon;
    public GameObject[] objSpeechBubble;
    public GameObject objFinger;
    public GameObject objFinger2;

    /// <summary>
    /// Step counter shared by StartTutorial and CallbackBlank. It selects which branch the next
    /// callback runs.
    /// </summary>
    private int countTutorial;
    private LostMemory lostMemory;

    // Start is called before the first frame update
    void Start()
    {
        objPointLine = new GameObject[4];
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Must run before any callback step, since it caches lostMemory. It moves the cartoons onto
    /// the "Tutorial" sorting layer; step 2 moves them back.
    /// </summary>
    public void SetTutorial()
    {
        lostMemory = GameObject.Find("Main Camera").GetComponent<LostMemory>();
        //레이어 Order 수정
        for (int i = 0; i < objCartoon.Length; i++)
        {
            objCartoon[i].GetComponent<SpriteRenderer>().sortingLayerName = "Tutorial";
            objCartoon[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
        }
    }
    public void StartTutorial()
    {
        StartCoroutine("Tutorial_Start");
        // Incremented here, so the first CallbackBlank runs step 1.
        countTutorial++;
    }

    /// <summary>
    /// After one second, puts a marker on each cartoon.
    /// </summary>
    IEnumerator Tutorial_Start()
    {
        yield return new WaitForSeconds(1f);

        for (int i = 0; i < objCartoon.Length; i++)
        {
            if (i == 0)
            {
                // The flag is set on the prefab before Instantiate, so only the first marker is
                // created with its callback enabled.
                prefabPointLine.GetComponent<TutorialBlank>().isEnableCallback = true;
            }
            else
            {
                prefabPointLine.GetComponent<TutorialBlank>().isEnableCallback = false;
            }
            objPointLine[i] = Instantiate(prefabPointLine, objCartoon[i].transform.position, Quaternion.identity);
            objPointLine[i].GetComponent<TutorialBlank>().StartBlank();
        }
    }

    /// <summary>
    /// Runs the step for countTutorial and then increments it. Repeated calls walk through steps 1
    /// to 12 in order.
    /// </summary>
    public void CallbackBlank()
    {
        if (countTutorial == 1)
        {
            DOTween.Play("Tutorial_Blackboard_FadeOut");

        }
        else if (countTutorial == 2)
        {
            // Step 2 returns the cartoons to the game layer above the slots, removes the markers,
            // and starts the first drag demonstration.
            for (int i = 0; i < objCartoon.Length; i++)
            {
                objCartoon[i].GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
                objCartoon[i].GetComponent<SpriteRenderer>().sortingOrder = 3;
                Destroy(objPointLine[i]);
                objPointLine[i] = null;
            }
            StartCoroutine("StartSetFinger");
        }
        else if (countTutorial == 3)
        {
            // Setting tutorialPieceNumber to 0 locks all pieces while the speech bubble fades.
            lostMemory.tutorialPieceNumber = 0;
            this.GetComponent<TutorialTimer>().StopTimer();
            objFinger2.GetComponent<TutorialFinger2>().StopMove();
            DOTween.Play("LostMemory_SpeechBubble1_FadeOut");
        }
        else if (countTutorial == 4)
        {
            Destroy(objSpeechBubble[0]);
            objSpeechBubble[0] = null;
            objFinger2.transform.position = new Vector3(0.72f, 0.75f, 0);
            objFinger2.GetComponent<TutorialFinger2>().StartFingerTouch(-0.8f, -2.6f);
            // Step 4 lets only piece 2 be dropped, and only into slot 2.
            lostMemory.tutorialPieceNumber = 2;
            lostMemory.tutorialSlotNumber = 2;
            lostMemory.isSetSlot = true;
            this.GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 5)
        {
            lostMemory.tutorialPieceNumber = 0;
            this.GetComponent<TutorialTimer>().StopTimer();
            objFinger2.GetComponent<TutorialFinger2>().StopMove();
            objFinger2.transform.position = new Vector3(0.72f, -0.88f, 0);
            objFinger2.GetComponent<TutorialFinger2>().StartFingerTouch(1.6f, -2.6f);
            // Step 5 lets only piece 4 be dropped, and only into slot 3.
            lostMemory.tutorialPieceNumber = 4;
            lostMemory.tutorialSlotNumber = 3;
            lostMemory.isSetSlot = true;
            this.GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 6)
        {
            lostMemory.tutorialPieceNumber = 0;
            this.GetComponent<TutorialTimer>().StopTimer();
            objFinger2.GetComponent<TutorialFinger2>().StopMove();
            StartCoroutine("StartSetFinger2");
            lostMemory.tutorialPieceNumber = 4;
            // Step 6 waits for piece 4 to be taken out again. With isSetSlot false, MovePiece
            // calls back when it is released outside the allowed slot, and slot 0 matches no slot.
            lostMemory.tutorialSlotNumber = 0;
            lostMemory.isSetSlot = false;
        }
        else if (countTutorial == 7)
        {
            lostMemory.tutorialPieceNumber = 0;
            this.GetComponent<TutorialTimer>().StopTimer();
            objFinger2.GetComponent<TutorialFinger2>().StopMove();
            DOTween.Play("LostMemory_SpeechBubble2_FadeOut");
        }
        else if (countTutorial == 8)
        {
            this.GetComponent<TutorialTimer>().StopTimer();
            objFinger2.GetComponent<TutorialFinger2>().StopMove();
            // Step 8 advances to step 9 by itself after a short delay instead of waiting for
            // input.
            StartCoroutine("StartDelayToToturail");
        }
        else if (countTutorial == 9)
        {
            objFinger2.transform.position = new Vector3(-2.15f, -0.88f, 0);
            objFinger2.GetComponent<TutorialFinger2>().StartFingerTouch(1.6f, -2.6f);
            // Step 9 lets only piece 3 be dropped, and only into slot 3.
            lostMemory.tutorialPieceNumber = 3;
            lostMemory.tutorialSlotNumber = 3;
            lostMemory.isSetSlot = true;
            this.GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 10)
        {
            lostMemory.tutorialPieceNumber = 0;
            this.GetComponent<TutorialTimer>().StopTimer();
            objFinger2.GetComponent<TutorialFinger2>().StopMove();
            StartCoroutine("StartSetFinger3");
            // Step 10 locks all pieces and slots briefly; StartSetFinger3 then unlocks piece 4 for
            // slot 4.
            lostMemory.tutorialSlotNumber = 0;
        }
        else if (countTutorial == 11)
        {
            lostMemory.tutorialPieceNumber = 0;
            this.GetComponent<TutorialTimer>().StopTimer();
            objFinger2.GetComponent<TutorialFinger2>().StopMove();
            // The drag finger is destroyed here, so no later step may use objFinger2.
            Destroy(objFinger2);
            objFinger2 = null;
            //핑거 오른쪽 -> 확인 누르기
            objFinger.transform.position = new Vector3(4.576f, -3.546f, 0);
            this.GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 12)
        {
            this.GetComponent<TutorialTimer>().StopTimer();
            Destroy(objFinger);
            objFinger = null;
            // Step 12 is reached from LostMemory.nextStage after the tutorial round is scored.
            DOTween.Play("Tutorial_End_FadeIn");
        }

        countTutorial++;
    }
    /// <summary>
    /// After one second, demonstrates the first move (piece 1 into slot 1) and shows the first
    /// speech bubble.
    /// </summary>
    IEnumerator StartSetFinger()
    {
        yield return new WaitForSeconds(1f);
        objFinger2.transform.position = new Vector3(-2.19f, 0.75f, 0);
        objFinger2.GetComponent<TutorialFinger2>().StartFingerTouch(-3.3f, -2.6f);

        lostMemory.tutorialPieceNumber = 1;
        lostMemory.tutorialSlotNumber = 1;
        lostMemory.isSetSlot = true;
        GetComponent<TutorialTimer>().StartTimer();

        objSpeechBubble[0].transform.position = new Vector3(-1.38f, 2.49f, 10);
    }
    /// <summary>
    /// Points the finger back from the slot area toward the piece's home, matching the removal
    /// step, and shows the second bubble.
    /// </summary>
    IEnumerator StartSetFinger2()
    {
        yield return new WaitForSeconds(0.25f);
        objFinger2.transform.position = new Vector3(1f, -2.6f, 0);
        objFinger2.GetComponent<TutorialFinger2>().StartFingerTouch(0.7f, -0.95f);

        objSpeechBubble[1].transform.position = new Vector3(2.82f, -1f, 10);

        GetComponent<TutorialTimer>().StartTimer();
    }
    IEnumerator StartSetFinger3()
    {
        yield return new WaitForSeconds(0.25f);
        lostMemory.tutorialPieceNumber = 4;
        lostMemory.tutorialSlotNumber = 4;
        lostMemory.isSetSlot = true;
        objFinger2.transform.position = new Vector3(0.72f, -0.88f, 0);


        objFinger2.GetComponent<TutorialFinger2>().StartFingerTouch(4.3f, -2.6f);
        GetComponent<TutorialTimer>().StartTimer();
    }
    /// <summary>
    /// Lets a short pause pass, then runs the next step as though a callback had arrived.
    /// </summary>
    IEnumerator StartDelayToToturail()
    {
        yield return new WaitForSeconds(0.5f);
        CallbackBlank();
    }

    /// <summary>
    /// Toggles both piece dragging and the object named "Button" together.
    /// </summary>
    public void PopupCloseEnableButton(bool isEnable)
    {
        lostMemory.isEnable = isEnable;
        GameObject.Find("Button").GetComponent<CanvasGroup>().interactable = isEnable;
    }

    public void ReturnButtonOrder()
    {
    }
}
