/*
 * Drives a scripted tutorial for the carpet sewing game as a single step counter. SetTutorial must
 * run first: it finds the CarpetSewing component on the Main Camera, which later steps and
 * PopupCloseEnableButton use, and lifts the first puzzle board into the Tutorial sorting layer.
 * StartTutorial waits two seconds, then shows the first finger and bubble, and sets the counter to
 * 1. Each call to CallbackBlank performs the step that matches the counter and then increments it,
 * so the steps run in order from 1 to 39. The two delay coroutines call it again so that steps
 * chain without outside input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CarpetSewing_Tutorial : MonoBehaviour {

    public GameObject[] objPointLine;
    public CarpetSewing_Piece[] puzzlePiece;
    public GameObject[] objPuzzleBoard;
    public GameObject[] objCarpetPiece;

    public GameObject objFinger1;
    public GameObject objFinger2;
    public GameObject objFinger2_1;
    public GameObject objFinger2_2;

    public GameObject[] objSpeechBubble;
    /// <summary>
    /// Index of the next CallbackBlank step. It starts at 0 and StartTutorial sets it to 1; calls
    /// after step 39 match no branch but still increment it.
    /// </summary>
    private int countTutorial;
    /// <summary>
    /// Filled by SetTutorial and null until then, so CallbackBlank and PopupCloseEnableButton
    /// require SetTutorial to have run.
    /// </summary>
    private CarpetSewing carpet;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Sets the starting state: the game component targets slot 0 and the first board is drawn in
    /// the Tutorial layer at order 2, which step 14 undoes.
    /// </summary>
    public void SetTutorial() {
        carpet = GameObject.Find("Main Camera").GetComponent<CarpetSewing>();
        carpet.tutorialSlotNumber = 0;

        objPuzzleBoard[0].GetComponent<SpriteRenderer>().sortingLayerName = "Tutorial";
        objPuzzleBoard[0].GetComponent<SpriteRenderer>().sortingOrder = 2;
    }

    public void StartTutorial() {
        // The counter goes to 1 at once while the coroutine is still waiting, so a CallbackBlank
        // call that arrives during the two-second wait already runs step 1.
        StartCoroutine("Tutorial_Start");
        countTutorial ++;
    }

    IEnumerator Tutorial_Start() {
        yield return new WaitForSeconds(2.0f);

        DOTween.Play("Tutorial_Blackboard_FadeOut");

        objFinger1.SetActive(true);
        objSpeechBubble[0].SetActive(true);
        objFinger1.GetComponent<TutorialFinger>().StartFingerTouch();
    }

    public void CallbackBlank() {
        // Steps 1 to 11 repeat one cycle four times: a half-second pause, then a sound, one
        // addAngle on the first piece and the bubble fading out, then the bubble fading back in
        // with the finger prompt restarted. The fourth cycle ends at step 11 without the
        // re-prompt.
        if (countTutorial == 1) {
            // The coroutine calls CallbackBlank after this call has already incremented the
            // counter at its end, so step 2 runs half a second later.
            StartCoroutine("Tutorial_DelayHalfNext");
        } else if (countTutorial == 2) {
            carpet.playSound(0);
            puzzlePiece[0].addAngle();
            DOTween.Play("Carpet_Bubble01_FadeOut");
        }
        else if (countTutorial == 3) {
            DOTween.Play("Carpet_Bubble01_FadeIn");
            objFinger1.GetComponent<TutorialFinger>().StartFingerTouch();
        }
        else if (countTutorial == 4) {
            StartCoroutine("Tutorial_DelayHalfNext");
        }
        else if (countTutorial == 5) {
            carpet.playSound(0);
            puzzlePiece[0].addAngle();
            // From the second cycle on, Restart is used instead of Play so that the fade, which
            // already ran in step 2, runs again from its start.
            DOTween.Restart("Carpet_Bubble01_FadeOut");
        }
        else if (countTutorial == 6) {
            DOTween.Restart("Carpet_Bubble01_FadeIn");
            objFinger1.GetComponent<TutorialFinger>().StartFingerTouch();
        }
        else if (countTutorial == 7) {
            StartCoroutine("Tutorial_DelayHalfNext");
        }
        else if (countTutorial == 8) {
            carpet.playSound(0);
            puzzlePiece[0].addAngle();
            DOTween.Restart("Carpet_Bubble01_FadeOut");
        }
        else if (countTutorial == 9) {
            DOTween.Restart("Carpet_Bubble01_FadeIn");
            objFinger1.GetComponent<TutorialFinger>().StartFingerTouch();
        }
        else if (countTutorial == 10) {
            StartCoroutine("Tutorial_DelayHalfNext");
        }
        else if (countTutorial == 11) {
            carpet.playSound(0);
            puzzlePiece[0].addAngle();
            DOTween.Restart("Carpet_Bubble01_FadeOut");
        }
        else if (countTutorial == 12) {
            // Step 12 clears the first prompt. Unity destroys the objects at the end of the frame,
            // and clearing the fields drops the references to them.
            Destroy(objFinger1);
            objFinger1 = null;
            Destroy(objSpeechBubble[0]);
            objSpeechBubble[0] = null;

            StartCoroutine("Tutorial_DelayNext");
        }
        else if (countTutorial == 13) {
            objSpeechBubble[1].SetActive(true);
            DOTween.Play("Carpet_Bubble02_FadeOut");
        }
        else if (countTutorial == 14) {
            // Step 14 hands control to the player for the first slot. The board goes back to the
            // GameObject layer, input is enabled with isSetSlot off and slot 1 targeted, and the
            // tutorial timer starts.
            Destroy(objSpeechBubble[1]);
            objSpeechBubble[1] = null;
            objFinger2.SetActive(true);
            objSpeechBubble[2].SetActive(true);

            objPuzzleBoard[0].GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
            objPuzzleBoard[0].GetComponent<SpriteRenderer>().sortingOrder = 3;

            carpet.isSetSlot = false;
            carpet.isEnable = true;
            carpet.tutorialSlotNumber = 1;

            GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 15) {
            // Steps 15 to 21 alternate. Odd steps stop the timer, block input and hide the finger
            // while the third bubble fades out; even steps reverse that and restart the timer.
            // Counting step 14, this gives four prompt rounds before step 22.
            GetComponent<TutorialTimer>().StopTimer();

            carpet.isEnable = false;
            objFinger2.SetActive(false);
            DOTween.Play("Carpet_Bubble03_FadeOut");
        }
        else if (countTutorial == 16) {
            carpet.isEnable = true;
            objFinger2.SetActive(true);
            DOTween.Restart("Carpet_Bubble03_FadeIn");

            GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 17) {
            GetComponent<TutorialTimer>().StopTimer();

            carpet.isEnable = false;
            objFinger2.SetActive(false);
            DOTween.Restart("Carpet_Bubble03_FadeOut");
        }
        else if (countTutorial == 18) {
            carpet.isEnable = true;
            objFinger2.SetActive(true);
            DOTween.Restart("Carpet_Bubble03_FadeIn");

            GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 19) {
            GetComponent<TutorialTimer>().StopTimer();

            carpet.isEnable = false;
            objFinger2.SetActive(false);
            DOTween.Restart("Carpet_Bubble03_FadeOut");
        }
        else if (countTutorial == 20) {
            carpet.isEnable = true;
            objFinger2.SetActive(true);
            DOTween.Restart("Carpet_Bubble03_FadeIn");

            GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 21) {
            GetComponent<TutorialTimer>().StopTimer();

            carpet.isEnable = false;
            objFinger2.SetActive(false);
            DOTween.Restart("Carpet_Bubble03_FadeOut");
        }
        else if (countTutorial == 22) {
            // Step 22 removes the third bubble, fades the background in and moves on to step 23
            // after one second.
            Destroy(objSpeechBubble[2]);
            objSpeechBubble[2] = null;
            DOTween.Play("Carpet_Background_FadeIn");
            StartCoroutine("Tutorial_DelayNext");
        }
        else if (countTutorial == 23) {
            objSpeechBubble[3].SetActive(true);
            DOTween.Play("Carpet_Bubble04_FadeOut");
        }
        else if (countTutorial == 24) {
            Destroy(objSpeechBubble[3]);
            objSpeechBubble[3] = null;

            objSpeechBubble[4].SetActive(true);
            DOTween.Play("Carpet_Bubble05_FadeOut");

            // Positions the two blinking lines over the first board and the first piece before
            // starting them.
            objPointLine[0].transform.position = objPuzzleBoard[0].transform.position;
            objPointLine[0].GetComponent<TutorialBlank>().StartBlank();

            objPointLine[1].transform.position = puzzlePiece[0].transform.position;
            objPointLine[1].GetComponent<TutorialBlank>().StartBlank();
        }
        else if (countTutorial == 25) {
            Destroy(objSpeechBubble[4]);
            objSpeechBubble[4] = null;

            objSpeechBubble[5].SetActive(true);
            DOTween.Play("Carpet_Bubble06_FadeOut");
        }
        else if (countTutorial == 26) {
            Destroy(objSpeechBubble[5]);
            objSpeechBubble[5] = null;

            objSpeechBubble[6].SetActive(true);

            // Unlike step 14, isSetSlot is now true while slot 1 is still targeted. The moving
            // finger starts from a fixed position.
            carpet.isSetSlot = true;
            carpet.isEnable = true;

            objFinger2_1.transform.position = new Vector3(-2.52f, -1, 0);
            objFinger2_1.GetComponent<TutorialFinger2>().StartFingerTouch(3.84f, 0.03f);
            carpet.tutorialSlotNumber = 1;
            GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 27) {
            GetComponent<TutorialTimer>().StopTimer();

            Destroy(objPointLine[0]); objPointLine[0] = null;
            Destroy(objPointLine[1]); objPointLine[1] = null;
            Destroy(objSpeechBubble[6]); objSpeechBubble[6] = null;
            objFinger2_1.GetComponent<TutorialFinger2>().StopMove();
            Destroy(objFinger2_1); objFinger2_1 = null;

            // Input is blocked and slot 0 is restored before the one-second pause that leads to
            // step 28.
            carpet.isEnable = false;
            carpet.tutorialSlotNumber = 0;

            StartCoroutine("Tutorial_DelayNext");
        }
        else if (countTutorial == 28) {
            objSpeechBubble[7].SetActive(true);

            objPointLine[2].transform.position = objPuzzleBoard[1].transform.position;
            objPointLine[2].GetComponent<TutorialBlank>().StartBlank();
 
            // This rotation of -180 and the one in step 34 add up to -360 degrees, so the fourth
            // line ends step 34 facing the way it started.
            objPointLine[3].transform.Rotate(Vector3.forward * -180);
            objPointLine[3].transform.position = new Vector3(-0.728f, -0.636f, 0);
            objPointLine[3].GetComponent<TutorialBlank>().StartBlank();
        }
        else if (countTutorial == 29) {
            Destroy(objSpeechBubble[7]);
            objSpeechBubble[7] = null;
            objSpeechBubble[8].SetActive(true);

            // Step 29 repeats the step 14 pattern for slot 2. The second finger is first moved to
            // a new fixed position.
            carpet.isSetSlot = false;
            carpet.isEnable = true;
            carpet.tutorialSlotNumber = 2;

            objFinger2.transform.position = new Vector3(-0.88f, -0.95f, 0);
            objFinger2.SetActive(true);
            GetComponent<TutorialTimer>().StartTimer();
        }
        else if(countTutorial == 30) {
            GetComponent<TutorialTimer>().StopTimer();

            carpet.isEnable = false;
            objFinger2.SetActive(false);
            // Step 30 plays the ninth bubble's fade-out for the first time and step 32 restarts
            // it, so step 31 gives one retry round before the finger is destroyed.
            DOTween.Play("Carpet_Bubble09_FadeOut");
        }
        else if(countTutorial == 31) {
            carpet.isEnable = true;
            objFinger2.SetActive(true);
            DOTween.Play("Carpet_Bubble09_FadeIn");
            GetComponent<TutorialTimer>().StartTimer();
        }
        else if(countTutorial == 32) {
            GetComponent<TutorialTimer>().StopTimer();

            Destroy(objFinger2); objFinger2 = null;
            carpet.isEnable = false;

            DOTween.Restart("Carpet_Bubble09_FadeOut");
        } else if(countTutorial == 33) {
            Destroy(objSpeechBubble[8]);
            objSpeechBubble[8] = null;
            // Step 33 removes the bubble and continues to step 34 after one second.
            StartCoroutine("Tutorial_DelayNext");

        } else if(countTutorial == 34) {
            objSpeechBubble[9].SetActive(true);
            DOTween.Play("Carpet_Bubble10_FadeOut");

            // Only the third line has isEnableCallback cleared here; the fourth line keeps its
            // earlier setting.
            objPointLine[2].GetComponent<TutorialBlank>().isLastHidden = false;
            objPointLine[2].GetComponent<TutorialBlank>().isEnableCallback = false;
            objPointLine[2].GetComponent<TutorialBlank>().StartBlank();

            objPointLine[3].transform.position = new Vector3(-1, -0.66f, 0);
            objPointLine[3].transform.Rotate(Vector3.forward * -180);
            objPointLine[3].GetComponent<TutorialBlank>().isLastHidden = false;
            objPointLine[3].GetComponent<TutorialBlank>().StartBlank();
        } else if(countTutorial == 35) {
            Destroy(objSpeechBubble[9]);
            objSpeechBubble[9] = null;
            objSpeechBubble[10].SetActive(true);
            DOTween.Play("Carpet_Bubble11_FadeOut");

        } else if(countTutorial == 36) {
            Destroy(objSpeechBubble[10]);
            objSpeechBubble[10] = null;
            objSpeechBubble[11].SetActive(true);

            // Step 36 repeats step 26 for slot 2, with isSetSlot on and a separate finger object
            // at its own start position.
            carpet.isSetSlot = true;
            carpet.isEnable = true;

            carpet.tutorialSlotNumber = 2;
            objFinger2_2.transform.position = new Vector3(-0.5f, -0.78f, 0);
            objFinger2_2.GetComponent<TutorialFinger2>().StartFingerTouch(4.0f, -2.38f);
            GetComponent<TutorialTimer>().StartTimer();
        }
        else if(countTutorial == 37) {
            // Step 37 removes every remaining prompt object and blocks input. It then chains
            // through step 38 to step 39, so the end fade starts about two seconds later.
            GetComponent<TutorialTimer>().StopTimer();
            Destroy(objPointLine[2]); objPointLine[2] = null;
            Destroy(objPointLine[3]); objPointLine[3] = null;
            Destroy(objSpeechBubble[11]); objSpeechBubble[11] = null;
            Destroy(objFinger2_2); objFinger2_2 = null;
            carpet.isEnable = false;
            StartCoroutine("Tutorial_DelayNext");
        }
        else if(countTutorial == 38) {
            StartCoroutine("Tutorial_DelayNext");
        }
        else if(countTutorial == 39) {
            DOTween.Play("Tutorial_End_FadeIn");
        }
        
        // Runs after whichever step matched, including steps that start a delay coroutine, so the
        // coroutine's later call sees the next number.
        countTutorial ++;
    }

    /// <summary>
    /// Used by steps 12, 22, 27, 33, 37 and 38 to run the following step one second later.
    /// </summary>
    IEnumerator Tutorial_DelayNext() {
        yield return new WaitForSeconds(1.0f);
        CallbackBlank();
    }

    /// <summary>
    /// Used by steps 1, 4, 7 and 10 to run the following step half a second later.
    /// </summary>
    IEnumerator Tutorial_DelayHalfNext() {
        yield return new WaitForSeconds(0.5f);
        CallbackBlank();
    }

    /// <summary>
    /// Writes the game component's input flag directly, so SetTutorial must have run first.
    /// </summary>
    public void PopupCloseEnableButton(bool isEnable) {
        carpet.isEnable = isEnable;
    }

    public void ReturnButtonOrder() {
    }
}
