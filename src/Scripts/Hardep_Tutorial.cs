/*
 * Runs the step-by-step tutorial for stage 0 of the quiz. Each call to CallbackBlank performs the
 * step that matches countTutorial and then increments it; HardepQuestion.checkCorrect makes one of
 * these calls during stage 0. The steps highlight the two question boards on the Tutorial sorting
 * layer, highlight all five answers, then keep only the fourth answer highlighted. After that they
 * fade the blackboard, allow answering with a finger prompt and a timer, and finally mark the
 * answers with O and X before fading out. StartTutorial must run first so that the count starts at
 * 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Hardep_Tutorial : MonoBehaviour
{

    public GameObject[] objQuestionBoard;
    public GameObject[] objAnswerButton;
    public GameObject objPointLine_Q;
    public GameObject objTutorial_O;

    public GameObject prefabPointLine_A;
    private GameObject[] objPointLine_A;
    public GameObject prefabTutorial_X;
    private GameObject[] objTutorial_X;

    public GameObject prefabFinger;
    public GameObject objFinger;

    private int countTutorial;

    // Start is called before the first frame update
    void Start()
    {
        // One slot per answer button; Start must run before steps 2 and 6 of CallbackBlank write
        // into these arrays.
        objTutorial_X = new GameObject[5];
        objPointLine_A = new GameObject[5];
    }

    public void StartTutorial()
    {
        objPointLine_Q.transform.position = objQuestionBoard[0].transform.position;

        // Moving the board to the Tutorial layer with order 2 draws it above the rest of the scene
        // while it is highlighted.
        objQuestionBoard[0].GetComponent<SpriteRenderer>().sortingLayerName = "Tutorial";
        objQuestionBoard[0].GetComponent<SpriteRenderer>().sortingOrder = 2;

        // The count becomes 1 here, so the first CallbackBlank runs step 1.
        countTutorial++;

        StartCoroutine("StartTutorialBlank");
    }

    IEnumerator StartTutorialBlank()
    {
        yield return new WaitForSeconds(0.5f);
        objPointLine_Q.GetComponent<TutorialBlank>().StartBlank();
    }

    public void CallbackBlank()
    {
        if (countTutorial == 1)
        {
            objQuestionBoard[0].GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
            objQuestionBoard[0].GetComponent<SpriteRenderer>().sortingOrder = 0;

            objPointLine_Q.transform.position = objQuestionBoard[1].transform.position;
            objQuestionBoard[1].GetComponent<SpriteRenderer>().sortingLayerName = "Tutorial";
            objQuestionBoard[1].GetComponent<SpriteRenderer>().sortingOrder = 2;
            objPointLine_Q.GetComponent<TutorialBlank>().StartBlank();
        }
        else if (countTutorial == 2)
        {
            // Step 2 moves the question pointer to (15, 0, 10), away from the boards, and returns
            // board 1 to the GameObject layer.
            objPointLine_Q.transform.position = new Vector3(15, 0, 10);
            objQuestionBoard[1].GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
            objQuestionBoard[1].GetComponent<SpriteRenderer>().sortingOrder = 0;

            for (int i = 0; i < 5; i++)
            {
                if (i != 3)
                {
                    // The flag is set on the prefab before each Instantiate, so each clone copies
                    // the current value. Only the clone over answer 3 gets isEnableCallback set to
                    // true.
                    prefabPointLine_A.GetComponent<TutorialBlank>().isEnableCallback = false;
                }
                else
                {
                    prefabPointLine_A.GetComponent<TutorialBlank>().isEnableCallback = true;
                }
                objPointLine_A[i] = Instantiate(prefabPointLine_A, objAnswerButton[i].transform.position, Quaternion.identity);
                objAnswerButton[i].GetComponent<SpriteRenderer>().sortingLayerName = "Tutorial";
                objAnswerButton[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
                objPointLine_A[i].GetComponent<TutorialBlank>().StartBlank();
            }
        }
        else if (countTutorial == 3)
        {
            for(int i=0; i<5; i++)
            {
                // Step 3 blinks answer 3 again and destroys the other four pointers. Those answers
                // go back to the GameObject layer but keep order 2.
                if (i == 3)
                {
                    objPointLine_A[i].GetComponent<TutorialBlank>().StartBlank();
                }
                else
                {
                    Destroy(objPointLine_A[i]);
                    objPointLine_A[i] = null;
                    objAnswerButton[i].GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
                    objAnswerButton[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
                }
            }
        }
        else if (countTutorial == 4)
        {
            // Step 4 only starts the blackboard fade-out.
            DOTween.Play("Tutorial_Blackboard_FadeOut");
        }
        else if (countTutorial == 5)
        {
            // Step 5 places the finger prompt at a fixed world position and enables answering. A
            // click then reaches checkCorrect, which at stage 0 calls back here as step 6.
            objFinger = Instantiate(prefabFinger, new Vector3(2.65f, -3.39f, 0f), Quaternion.identity);
            GameObject.Find("Main Camera").GetComponent<HardepQuestion>().isEnable = true;
            GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 6)
        {
            GameObject.Find("Main Camera").GetComponent<HardepQuestion>().isEnable = false;
            GetComponent<TutorialTimer>().StopTimer();
            Destroy(objFinger);
            objFinger = null;

            // Answer 3 gets the single O marker; the other four get new X instances, which are
            // kept so that ReturnButtonOrder can destroy them.
            for (int i = 0; i < 5; i++)
            {
                if (i == 3)
                {
                    objTutorial_O.transform.position = objAnswerButton[i].transform.position;
                }
                else
                {
                    objTutorial_X[i] = Instantiate(prefabTutorial_X, objAnswerButton[i].transform.position, Quaternion.identity);
                }
            }
            StartCoroutine("Tutorial_End");
        }

        // Incremented after every call, including counts above 6, which match no step and do
        // nothing.
        countTutorial++;
    }

    /// <summary>
    /// Removes the O and X markers and the pointer that is still over answer 3.
    /// </summary>
    public void ReturnButtonOrder()
    {
        for(int i=0; i<5; i++)
        {
            Destroy(objTutorial_X[i]);
            objTutorial_X[i] = null;
        }
        Destroy(objTutorial_O);
        objTutorial_O = null;
        Destroy(objPointLine_A[3]);
        objPointLine_A[3] = null;
    }

    IEnumerator Tutorial_End()
    {
        // The 1.5 s wait keeps the O and X marks on screen before both fade-outs start.
        yield return new WaitForSeconds(1.5f);
        DOTween.Play("Hardep_Tutorial_OX_FadeOut");
        DOTween.Play("HardepFadeOut");
    }

    /// <summary>
    /// Enables answering again, for example after a popup has closed.
    /// </summary>
    public void PopupCloseEnableButton()
    {
        GameObject.Find("Main Camera").GetComponent<HardepQuestion>().isEnable = true;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
