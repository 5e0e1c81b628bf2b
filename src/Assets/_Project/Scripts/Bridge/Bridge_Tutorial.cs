/*
 * Drives the bridge tutorial as a numbered sequence of steps. SetTutorial must run first, because
 * it caches the Bridge component, turns player input off and raises the start and end blocks into
 * the "Tutorial" layer. StartTutorial shows the intro and moves the counter to 1. Each later
 * CallbackBlank call runs the branch for the current count and then increments it. The calls come
 * from outside, from BridgeBlock drops while Bridge.stage is 0, or from this class's own
 * coroutines. Player steps highlight a slot, animate a hint finger, enable input and start a
 * timer, and the drop that follows undoes these. Some steps instead place blocks automatically
 * before advancing.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bridge_Tutorial : MonoBehaviour
{
    public GameObject objStartBlock;
    public GameObject objEndBlock;
    public GameObject objBackBoard;

    public GameObject objPointLine_1;
    public GameObject objPointLine_2;
    public GameObject objPointLine_3;

    /// <summary>
    /// Indices 0 to 5 are used, and each bubble is destroyed and nulled once its step has finished.
    /// </summary>
    public GameObject[] objSpeechBubble;
    public GameObject objFinger;

    /// <summary>
    /// Stays 0 until StartTutorial runs, then counts steps from 1, with each CallbackBlank call
    /// adding one.
    /// </summary>
    int countTutorial;
    /// <summary>
    /// Set only in SetTutorial, so every other method depends on SetTutorial having run first.
    /// </summary>
    Bridge bridge;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //튜토리얼 세팅
    public void SetTutorial()
    {
        bridge = GameObject.Find("Main Camera").GetComponent<Bridge>();
        bridge.isEnable = false;

        objStartBlock.GetComponent<SpriteRenderer>().sortingLayerName = "Tutorial";
        objStartBlock.GetComponent<SpriteRenderer>().sortingOrder = 2;
        objEndBlock.GetComponent<SpriteRenderer>().sortingLayerName = "Tutorial";
        objEndBlock.GetComponent<SpriteRenderer>().sortingOrder = 2;        
    }
    
    //튜토리얼 시작
    public void StartTutorial()
    {
        // The counter rises right away, before the coroutine's 1.5 s wait ends, so a CallbackBlank
        // call during that wait would already run step 1.
        StartCoroutine("Tutorial_Start");
        countTutorial++;
    }

    //튜토리얼 시작 효과
    IEnumerator Tutorial_Start()
    {
        yield return new WaitForSeconds(1.5f);        

        Destroy(objSpeechBubble[2]);
        objSpeechBubble[2] = null;

        bridge.isEnable = false;

        // Blinking markers are placed over the start block and the end block.
        objPointLine_1.transform.position = objStartBlock.transform.position;
        objPointLine_1.GetComponent<TutorialBlank>().StartBlank();

        objPointLine_2.transform.position = objEndBlock.transform.position;
        objPointLine_2.GetComponent<TutorialBlank>().StartBlank();
    }

    //튜토리얼 포인트 클릭 콜백
    public void CallbackBlank()
    { 
        // Each branch runs once because the counter always moves forward. Counts above 25 match no
        // branch and only increment.
        if(countTutorial == 1)
        {
            Destroy(objPointLine_1);
            objPointLine_1 = null;

            Destroy(objPointLine_2);
            objPointLine_2 = null;

            objStartBlock.GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
            objStartBlock.GetComponent<SpriteRenderer>().sortingOrder = 2;
            objEndBlock.GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
            objEndBlock.GetComponent<SpriteRenderer>().sortingOrder = 2;

            objBackBoard.GetComponent<SpriteRenderer>().sortingLayerName = "Tutorial";
            objBackBoard.GetComponent<SpriteRenderer>().sortingOrder = 2;

            // Slots are raised together with the board, and step 2 lowers them again.
            bridge.SetBridgeSlotSortingLayer(true);

            objPointLine_3.transform.position = objBackBoard.transform.position;
            objPointLine_3.GetComponent<TutorialBlank>().StartBlank();
        }
        else if (countTutorial == 2)
        {
            //SetBlackboardFadeOut
            Destroy(objPointLine_3);
            objPointLine_3 = null;

            bridge.SetBridgeSlotSortingLayer(false);

            objBackBoard.GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
            objBackBoard.GetComponent<SpriteRenderer>().sortingOrder = 0;

            // Plays the DOTween tweens tagged with this id.
            DOTween.Play("Tutorial_Blackboard_FadeOut");

        }
        else if (countTutorial == 3)
        {
            //BridgeBlock
            bridge.SetBridgeBlockSortingLayer(true);
            // The two-integer overload is called with the same pair set true when a step starts
            // and false when it ends, for example (4, 2) in steps 5 and 6.
            bridge.SetBridgeSlotSortingLayer(0, 0, true);

            // The finger starts from a fixed point and moves toward the target passed to
            // StartFingerTouch. Steps that finish park it at x = 10.
            objFinger.transform.position = new Vector3(-3.59f, 0.21f, 0);
            objFinger.GetComponent<TutorialFinger2>().StartFingerTouch(-1.4f, 0.79f);
            objSpeechBubble[0].transform.position = new Vector3(-4.5f, 0.32f, 0);

            // Input turns on so the player can make the drop, and the drop's CallbackBlank call
            // starts step 4.
            bridge.isEnable = true;

            // The timer stops in the step that follows, once the drop arrives.
            GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 4)
        {
            GetComponent<TutorialTimer>().StopTimer();
            bridge.isEnable = false;
            objFinger.GetComponent<TutorialFinger2>().StopMove();
            objFinger.transform.position = new Vector3(10f, 0f, 0f);

            //SetBubbleFadeOut_1
            DOTween.Play("Bridge_TutorialBubble1_FadeOut");
        }
        else if (countTutorial == 5)
        {
            // Bubble 0 is destroyed only here, after step 4 has started its fade-out.
            Destroy(objSpeechBubble[0]);
            objSpeechBubble[0] = null;

            bridge.SetBridgeSlotSortingLayer(0, 0, false);
            bridge.SetBridgeSlotSortingLayer(4, 2, true);
            bridge.SetBridgeBlockSortingLayer(true);

            objFinger.transform.position = new Vector3(-3.59f, 0.21f, 0);
            objFinger.GetComponent<TutorialFinger2>().StartFingerTouch(1.37f, -0.61f);
            objSpeechBubble[1].transform.position = new Vector3(-4.5f, 0.32f, 0);           

            bridge.isEnable = true;

            GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 6)
        {
            GetComponent<TutorialTimer>().StopTimer();
            bridge.isEnable = false;
            bridge.SetBridgeSlotSortingLayer(4, 2, false);
            objFinger.GetComponent<TutorialFinger2>().StopMove();
            objFinger.transform.position = new Vector3(10f, 0f, 0f);

            //SetBubbleFadeOut_2
            DOTween.Play("Bridge_TutorialBubble2_FadeOut");
        }
        else if (countTutorial == 7)
        {
            Destroy(objSpeechBubble[1]);
            objSpeechBubble[1] = null;

            bridge.SetBridgeSlotSortingLayer(0, 1, true);

            objFinger.transform.position = new Vector3(-3.59f, 0.21f, 0);
            objFinger.GetComponent<TutorialFinger2>().StartFingerTouch(-1.4f, 0.12f);

            bridge.isEnable = true;

            GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 8)
        {
            GetComponent<TutorialTimer>().StopTimer();
            bridge.isEnable = false;
            objFinger.GetComponent<TutorialFinger2>().StopMove();
            objFinger.transform.position = new Vector3(10f, 0f, 0f);

            bridge.SetBridgeSlotSortingLayer(0, 1, false);
            
            // StartDelayToToturail calls CallbackBlank after 1 s, so step 9 follows without any
            // input.
            StartCoroutine("StartDelayToToturail");
        }
        else if (countTutorial == 9)
        {
            bridge.SetBridgeSlotSortingLayer(0, 2, true);

            objFinger.transform.position = new Vector3(-3.59f, 0.21f, 0);
            objFinger.GetComponent<TutorialFinger2>().StartFingerTouch(-1.4f, -0.67f);
            objSpeechBubble[3].transform.position = new Vector3(-4.5f, 0.32f, 0);

            bridge.isEnable = true;

            GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 10)
        {
            GetComponent<TutorialTimer>().StopTimer();
            bridge.isEnable = false;
            bridge.SetBridgeSlotSortingLayer(0, 2, false);
            objFinger.GetComponent<TutorialFinger2>().StopMove();
            objFinger.transform.position = new Vector3(10f, 0f, 0f);

            //SetBubbleFadeOut_4
            DOTween.Play("Bridge_TutorialBubble4_FadeOut");
        }
        else if (countTutorial == 11)
        {
            //auto
            StartCoroutine("Bridge_AutoSetting_1");
        }
        else if (countTutorial == 12)
        {
            // Bubble 3 faded out in step 10. It is moved back into place and faded in again, and
            // step 13 restarts its fade-out.
            objSpeechBubble[3].transform.position = new Vector3(-4.5f, 0.32f, 0);

            DOTween.Play("Bridge_TutorialBubble4_FadeIn");

            bridge.SetBridgeSlotSortingLayer(1, 4, true);

            objFinger.transform.position = new Vector3(-3.59f, 0.21f, 0);
            objFinger.GetComponent<TutorialFinger2>().StartFingerTouch(-0.67f, -2.02f);

            bridge.isEnable = true;

            GetComponent<TutorialTimer>().StartTimer();

        }
        else if (countTutorial == 13)
        {
            GetComponent<TutorialTimer>().StopTimer();
            bridge.isEnable = false;
            bridge.SetBridgeSlotSortingLayer(1, 4, false);
            objFinger.GetComponent<TutorialFinger2>().StopMove();
            objFinger.transform.position = new Vector3(10f, 0f, 0f);

            //SetBubbleFadeOut_4
            DOTween.Restart("Bridge_TutorialBubble4_FadeOut", true);
        }
        else if (countTutorial == 14)
        {
            // From here on, index 3 is null.
            Destroy(objSpeechBubble[3]);
            objSpeechBubble[3] = null;

            //auto
            StartCoroutine("Bridge_AutoSetting_2");
        }
        else if (countTutorial == 15)
        {
            bridge.SetBridgeSlotSortingLayer(3, 4, true);

            objFinger.transform.position = new Vector3(-3.59f, 0.21f, 0);
            objFinger.GetComponent<TutorialFinger2>().StartFingerTouch(0.66f, -2.02f);

            bridge.isEnable = true;

            GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 16)
        {
            GetComponent<TutorialTimer>().StopTimer();
            bridge.isEnable = false;
            objFinger.GetComponent<TutorialFinger2>().StopMove();
            objFinger.transform.position = new Vector3(10f, 0f, 0f);

            bridge.SetBridgeSlotSortingLayer(3, 4, false);
            StartCoroutine("StartDelayToToturail");
        }
        else if (countTutorial == 17)
        {
            bridge.SetBridgeSlotSortingLayer(3, 5, true);

            objFinger.transform.position = new Vector3(-3.59f, 0.21f, 0);
            objFinger.GetComponent<TutorialFinger2>().StartFingerTouch(0.66f, -2.82f);

            bridge.isEnable = true;

            GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 18)
        {
            GetComponent<TutorialTimer>().StopTimer();
            bridge.isEnable = false;
            bridge.SetBridgeSlotSortingLayer(3, 5, false);
            objFinger.GetComponent<TutorialFinger2>().StopMove();
            objFinger.transform.position = new Vector3(10f, 0f, 0f);

            // This only turns Bridge input off, and it happens before the delayed step 19.
            PopupCloseEnableButton(false);

            StartCoroutine("StartDelayToToturail");
        }
        else if (countTutorial == 19)
        {            
            DOTween.Play("CommonPopup_FadeIn2");
        }
        else if (countTutorial == 20)
        {
            bridge.SetBridgeSlotSortingLayer(3, 4, true);

            objFinger.transform.position = new Vector3(-3.59f, 0.21f, 0);
            objFinger.GetComponent<TutorialFinger2>().StartFingerTouch(0.66f, -2.02f);
            // Bubble 4 takes a different position from the earlier bubbles.
            objSpeechBubble[4].transform.position = new Vector3(-0.05f, 0.46f, 0);

            bridge.isEnable = true;

            GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 21)
        {
            GetComponent<TutorialTimer>().StopTimer();
            bridge.isEnable = false;
            objFinger.GetComponent<TutorialFinger2>().StopMove();
            objFinger.transform.position = new Vector3(10f, 0f, 0f);
            bridge.SetBridgeSlotSortingLayer(3, 4, false);
            DOTween.Play("Bridge_TutorialBubble5_FadeOut");            
        }
        else if (countTutorial == 22)
        {
            Destroy(objSpeechBubble[4]);
            objSpeechBubble[4] = null;

            objSpeechBubble[5].transform.position = new Vector3(0.06f, -0.32f, 0);
            DOTween.Play("Bridge_TutorialBubble6_FadeOut");
        }
        else if (countTutorial == 23)
        {
            Destroy(objSpeechBubble[5]);
            objSpeechBubble[5] = null;

            StartCoroutine("Bridge_AutoSetting_3");
        }
        else if (countTutorial == 24)
        {
            // The connection check starts only after step 23's automatic blocks have been placed.
            bridge.startConntectBridge();
            DOTween.Play("GoodFadeIn");
        }
        else if (countTutorial == 25)
        {
            DOTween.Play("Tutorial_End_FadeIn");
        }


        // The counter increments after the branch runs, so a coroutine started above sees the next
        // count when it calls back.
        countTutorial++;
    }

    /// <summary>
    /// Places blocks at (0, 3) and then (0, 4), 0.5 s apart, and advances to step 12 after 1 + 0.5
    /// + 0.5 + 1 = 3 s.
    /// </summary>
    IEnumerator Bridge_AutoSetting_1()
    {
        yield return new WaitForSeconds(1f);

        // Each row holds one pair of values that is passed to SetBridgeBlockToSlot.
        int[,] coord = new int[2, 2] { { 0, 3}, { 0, 4} };

        for(int i = 0; i < 2; i++)
        {
            bridge.SetBridgeBlockToSlot(coord[i, 0], coord[i, 1]);
            yield return new WaitForSeconds(0.5f);
            
        }

        yield return new WaitForSeconds(1f);

        CallbackBlank();
    }
    IEnumerator Bridge_AutoSetting_2()
    {
        yield return new WaitForSeconds(1f);

        int[,] coord = new int[1, 2] { { 2, 4} };

        // The single row places one block, with no wait after it, and advances to step 15 after 2
        // s.
        for (int t = 0; t < 1; t++)
        {
            bridge.SetBridgeBlockToSlot(coord[t, 0], coord[t, 1]);
        }

        yield return new WaitForSeconds(1f);

        CallbackBlank();
    }
    IEnumerator Bridge_AutoSetting_3()
    {
        yield return new WaitForSeconds(1f);

        // Places (4, 5) and then (5, 5), then calls back after 3 s to start step 24.
        int[,] coord = new int[2, 2] { { 4, 5 }, { 5, 5 } };

        for (int i = 0; i < 2; i++)
        {
            bridge.SetBridgeBlockToSlot(coord[i, 0], coord[i, 1]);
            yield return new WaitForSeconds(0.5f);

        }

        yield return new WaitForSeconds(1f);

        CallbackBlank();
    }


    /// <summary>
    /// A fixed 1 s pause, after which the next step runs.
    /// </summary>
    IEnumerator StartDelayToToturail()
    {
        yield return new WaitForSeconds(1f);

        CallbackBlank();
    }


    /// <summary>
    /// Sets Bridge input directly and needs bridge to have been cached by SetTutorial.
    /// </summary>
    public void PopupCloseEnableButton(bool isEnable)
    {
        bridge.isEnable = isEnable;
    }
}
