/*
 * Drives a scripted tutorial as a numbered sequence of steps: each CallbackBlank call runs the
 * step matching countTutorial and then advances it by one. Calls come from OpenDoorButton after a
 * drop in stage 0, from OpenDoor.nextStage when stage becomes 1, and from this class's own delay
 * coroutines. The steps show and destroy pointer lines, plus signs and speech bubbles, and near
 * the end let the player drag the tile numbered 2. SetTutorial must run first, since it is the
 * only place openDoor is assigned. Destroyed objects are nulled, so any step reusing one must come
 * before the step that destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class OpenDoor_Tutorial : MonoBehaviour
{
    public GameObject objTutoback;
    public GameObject[] objPointLine;
    public GameObject[] objPlus;
    public GameObject objFinger;
    public GameObject[] objSpeechBubble;
    public GameObject objNumberButton;
    public GameObject objTotalNumber;

    public GameObject endPage;

    /// <summary>
    /// From its default of 0, StartTutorial raises it to 1, so the first CallbackBlank runs step 1.
    /// </summary>
    private int countTutorial;
    private OpenDoor openDoor;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetTutorial()
    {
        openDoor = GameObject.Find("Main Camera").GetComponent<OpenDoor>();

        objTutoback.transform.position = new Vector3(-0.261f, 0.347f, 0f);

        // The target-sum canvas and the board go onto the "Tutorial" sorting layer here; step 25
        // puts them back.
        objTotalNumber.GetComponent<Canvas>().sortingLayerName = "Tutorial";
        objTotalNumber.GetComponent<Canvas>().sortingOrder = 3;

        openDoor.SetTutorialNumberSlotLayer(true);
    }

    public void StartTutorial()
    {
        // The count advances at once, while the coroutine waits 1 second before blinking
        // objPointLine[0].
        StartCoroutine("Tutorial_Start");
        countTutorial++;
    }

    IEnumerator Tutorial_Start()
    {
        yield return new WaitForSeconds(1.0f);

        objPointLine[0].transform.position = new Vector3(0.01f, 0.14f, 0f);
        objPointLine[0].GetComponent<TutorialBlank>().StartBlank();
    }

    public void CallbackBlank()
    {
        // Step 1 waits 1.5 seconds and then runs step 2 by itself.
        if(countTutorial == 1)
        {
            StartCoroutine("Tutorial_DelayHalfNext");
        }
        else if(countTutorial == 2)
        {
            Destroy(objPointLine[0]);
            objPointLine[0] = null;
            
            objPlus[0].SetActive(true);
            StartCoroutine("Tutorial_DelayNext");
        }
        else if(countTutorial == 3)
        {
            // This step schedules nothing, so the sequence pauses until an outside caller invokes
            // CallbackBlank again; steps 6, 8, 10, 13, 15, 18, 21, 24, 26 and 27 also wait this
            // way.
            objPointLine[1].SetActive(true);
            objPointLine[1].GetComponent<TutorialBlank>().StartBlank();
            // objPointLine[5] is one marker moved to new positions in steps 3, 6, 10, 13, 18 and
            // 21 until step 22 destroys it.
            objPointLine[5].transform.position = new Vector3(2.01f, 0.86f, 0f);
            objPointLine[5].GetComponent<TutorialBlank>().StartBlank();
        }
        else if(countTutorial == 4)
        {
            StartCoroutine("Tutorial_DelayHalfNext");
        }
        else if(countTutorial == 5)
        {
            Destroy(objPlus[0]);
            objPlus[0] = null;
            objPlus[1].SetActive(true);
            StartCoroutine("Tutorial_DelayNext");
        }
        else if(countTutorial == 6)
        {
            objPointLine[1].GetComponent<TutorialBlank>().StartBlank();
            objPointLine[5].transform.position = new Vector3(2.01f, -0.8f, 0f);
            objPointLine[5].GetComponent<TutorialBlank>().StartBlank();
        }
        else if(countTutorial == 7)
        {
            StartCoroutine("Tutorial_DelayHalfNext");
        }
        else if(countTutorial == 8)
        {
            Destroy(objPlus[1]);
            objPlus[1] = null;
            objSpeechBubble[0].SetActive(true);
            DOTween.Play("OpenDoor_Bubble_FadeOut");
        }
        else if(countTutorial == 9)
        {
            Destroy(objSpeechBubble[0]);
            objSpeechBubble[0] = null;
            objPlus[2].SetActive(true);
            StartCoroutine("Tutorial_DelayNext");
        }
        else if(countTutorial == 10)
        {
            objPointLine[2].SetActive(true);
            objPointLine[2].GetComponent<TutorialBlank>().StartBlank();
            objPointLine[5].transform.position = new Vector3(-0.72f, -1.75f, 0f);
            objPointLine[5].GetComponent<TutorialBlank>().StartBlank();
        }
        else if(countTutorial == 11)
        {
            StartCoroutine("Tutorial_DelayHalfNext");
        }
        else if(countTutorial == 12)
        {
            Destroy(objPlus[2]);
            objPlus[2] = null;
            objPlus[3].SetActive(true);
            StartCoroutine("Tutorial_DelayNext");
        }
        else if(countTutorial == 13)
        {
            objPointLine[2].GetComponent<TutorialBlank>().StartBlank();
            objPointLine[5].transform.position = new Vector3(0.94f, -1.75f, 0f);
            objPointLine[5].GetComponent<TutorialBlank>().StartBlank();
        }
        else if(countTutorial == 14)
        {
            StartCoroutine("Tutorial_DelayHalfNext");
        }
        else if(countTutorial == 15)
        {
            Destroy(objPlus[3]);
            objPlus[3] = null;
            objSpeechBubble[1].SetActive(true);
            DOTween.Play("OpenDoor_Bubble2_FadeOut");
        }
        else if(countTutorial == 16)
        {
            Destroy(objSpeechBubble[1]);
            objSpeechBubble[1] = null;
            StartCoroutine("Tutorial_DelayHalfNext");
        }
        else if(countTutorial == 17)
        {
            objPlus[4].SetActive(true);
            objSpeechBubble[2].SetActive(true);
            StartCoroutine("Tutorial_DelayNext");
        }
        else if(countTutorial == 18)
        {
            // Last use of objPointLine[1]; step 19 destroys it.
            objPointLine[1].GetComponent<TutorialBlank>().StartBlank();
            objPointLine[5].transform.position = new Vector3(2.01f, 0.03f, 0f);
            objPointLine[5].GetComponent<TutorialBlank>().StartBlank();
        }
        else if(countTutorial == 19)
        {
            Destroy(objPointLine[1]);
            objPointLine[1] = null;
            StartCoroutine("Tutorial_DelayHalfNext");
        }
        else if(countTutorial == 20)
        {
            Destroy(objPlus[4]);
            objPlus[4] = null;
            objPlus[5].SetActive(true);
            objSpeechBubble[3].SetActive(true);
            StartCoroutine("Tutorial_DelayNext");
        }
        else if(countTutorial == 21)
        {
            objPointLine[2].GetComponent<TutorialBlank>().StartBlank();
            objPointLine[5].transform.position = new Vector3(0.1f, -1.75f, 0f);
            objPointLine[5].GetComponent<TutorialBlank>().StartBlank();
        }
        else if(countTutorial == 22)
        {
            Destroy(objPointLine[2]);
            objPointLine[2] = null;
            Destroy(objPointLine[5]);
            objPointLine[5] = null;
            
            StartCoroutine("Tutorial_DelayHalfNext");
        }
        else if(countTutorial == 23)
        {
            Destroy(objPlus[5]);
            objPlus[5] = null;
            objSpeechBubble[4].SetActive(true);
            StartCoroutine("Tutorial_DelayHalfNext");
        }
        else if(countTutorial == 24)
        {
            DOTween.Play("Tutorial_Blackboard_FadeOut");
        }
        else if(countTutorial == 25)
        {
            // Undoes SetTutorial's layering and moves objNumberButton onto the "Tutorial" layer at
            // order 4 in their place.
            Destroy(objTutoback);
            objTutoback = null;

            objTotalNumber.GetComponent<Canvas>().sortingLayerName = "GameObject";
            objTotalNumber.GetComponent<Canvas>().sortingOrder = 5;
            
            openDoor.SetTutorialNumberSlotLayer(false);

            objNumberButton.GetComponent<SpriteRenderer>().sortingLayerName = "Tutorial";
            objNumberButton.GetComponent<SpriteRenderer>().sortingOrder = 4;

            StartCoroutine("Tutorial_DelayNext");
        }
        else if(countTutorial == 26)
        {
            objPointLine[4].transform.position = new Vector3(0.47f, -2.32f, 0f);
            objPointLine[4].GetComponent<TutorialBlank>().StartBlank();
        }
        else if(countTutorial == 27)
        {
            Destroy(objPointLine[3]);
            objPointLine[3] = null;
            objFinger.transform.position = new Vector3(0.83f, -2.54f, 0f);
            objFinger.GetComponent<TutorialFinger2>().StartFingerTouch(0.52f, -0.23f);

            // Only the tile numbered 2 accepts drags, and input is switched on; dropping it into a
            // slot calls CallbackBlank and runs step 28.
            openDoor.tutorialMoveEnableNumber = 2;
            openDoor.isEnable = true;
            GetComponent<TutorialTimer>().StartTimer();
        }
        else if(countTutorial == 28)
        {
            // Input is locked again and every remaining helper is destroyed or returned to the
            // "GameObject" layer.
            openDoor.isEnable = false;
            GetComponent<TutorialTimer>().StopTimer();

            Destroy(objPointLine[4]);
            objPointLine[4] = null;

            Destroy(objSpeechBubble[2]);
            objSpeechBubble[2] = null;

            Destroy(objSpeechBubble[3]);
            objSpeechBubble[3] = null;

            Destroy(objSpeechBubble[4]);
            objSpeechBubble[4] = null;

            objFinger.GetComponent<TutorialFinger2>().StopMove();
            Destroy(objFinger);
            objFinger = null;

            objNumberButton.GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
            objNumberButton.GetComponent<SpriteRenderer>().sortingOrder = 1;
        }
        else if(countTutorial == 29)
        {
            StartCoroutine("StartTutorialEnd");
        }

        countTutorial++;
    }

    /// <summary>
    /// Closes the start page, shows endPage and restores the tile's sorting layer, then runs step
    /// 11 directly. Step 11 schedules step 12 after 1.5 seconds, and the sequence continues from
    /// there.
    /// </summary>
    public void SkipTutorial()
    {
        GameObject.Find("StartPage").SetActive(false);
        endPage.SetActive(true);

        objNumberButton.GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
        objNumberButton.GetComponent<SpriteRenderer>().sortingOrder = 1;

        countTutorial = 11;
        CallbackBlank();
    }

    /// <summary>
    /// Both delay coroutines call CallbackBlank after their wait, so the step that started them
    /// leads into the next one without outside input.
    /// </summary>
    IEnumerator Tutorial_DelayNext()
    {
        yield return new WaitForSeconds(3.5f);
        CallbackBlank();
    }

    IEnumerator Tutorial_DelayHalfNext()
    {
        yield return new WaitForSeconds(1.5f);
        CallbackBlank();
    }

    IEnumerator StartTutorialEnd()
    {
        yield return new WaitForSeconds(0.5f);
        
        DOTween.Play("Tutorial_End_FadeIn");
    }

    /// <summary>
    /// Uses openDoor, which only SetTutorial assigns.
    /// </summary>
    public void PopupCloseEnableButton(bool isEnable)
    {
        openDoor.isEnable = isEnable;
    }

    public void ReturnButtonOrder()
    {
    }
}
