/*
 * Drives the stage-0 tutorial as a step machine: StartTutorial runs step 0, and each CallbackBlank
 * call runs the branch for the current countTutorial and then increments it. CarpetFind calls
 * CallbackBlank on the first tutorial pick, on grading and on cancel, so steps alternate between
 * placing pointer lines, sorting layers and finger prefabs and waiting for a specific click.
 * Objects are found by name with GameObject.Find, which returns only active objects. Step 11 ends
 * the tutorial through the CarpetFind component on the object named Main Camera.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CarpetFind_Tutorial : MonoBehaviour
{
    public GameObject objPointLine_1;
    public GameObject objPointLine_2;
    public GameObject objPointLine_3;

    public GameObject objQuestionText;
    public GameObject objQuestionBoard;
    public GameObject objQuestionButton;
    public GameObject objQuestionButton_2;

    public GameObject objOkButton;
    public GameObject objCancelButton;

    public GameObject[] objBubbles;

    public GameObject objTutorialButtonImage;

    public GameObject prefabFinger;
    GameObject objFinger;

    /// <summary>
    /// Next step number; because it is incremented after each step acts, it is one past the last
    /// step run, which PopupCloseEnableButton relies on.
    /// </summary>
    int countTutorial = 0;

    // Use this for initialization
    void Start ()
    {
		
    }
	
	// Update is called once per frame
	void Update ()
    {
		
    }

    public void StartTutorial()
    {
        objPointLine_1.transform.position = objQuestionBoard.transform.position;
        objPointLine_1.GetComponent<TutorialBlank>().StartBlank();

        countTutorial++;
    }

    public void CallbackBlank()
    {
        

        if (countTutorial == 1)
        {
            objQuestionText.GetComponent<Canvas>().sortingLayerName = "GameObject";
            objQuestionText.GetComponent<Canvas>().sortingOrder = 1;

            Destroy(objQuestionBoard);
            objQuestionBoard = null;

            Destroy(objPointLine_1);
            objPointLine_1 = null;

            objQuestionButton.GetComponent<Canvas>().sortingLayerName = "Tutorial";
            objQuestionButton.GetComponent<Canvas>().sortingOrder = 3;

            objQuestionButton_2.GetComponent<Canvas>().sortingLayerName = "Tutorial";
            objQuestionButton_2.GetComponent<Canvas>().sortingOrder = 3;

            objTutorialButtonImage.GetComponent<SpriteRenderer>().sortingLayerName = "Tutorial";
            objTutorialButtonImage.GetComponent<SpriteRenderer>().sortingOrder = 3;

            objPointLine_3.transform.position = new Vector3(-0.0f, -1.6f, 0);
            objPointLine_3.GetComponent<TutorialBlank>().StartBlank();
        }

        if (countTutorial == 2)
        {
            Destroy(objPointLine_3);
            objPointLine_3 = null;

            objQuestionButton.GetComponent<Canvas>().sortingLayerName = "GameObject";
            objQuestionButton.GetComponent<Canvas>().sortingOrder = 1;

            objTutorialButtonImage.GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
            objTutorialButtonImage.GetComponent<SpriteRenderer>().sortingOrder = 0;

            objPointLine_2.transform.position = new Vector3(-1.03f, -1.56f, 0);
            objPointLine_2.GetComponent<TutorialBlank>().StartBlank();
        }
        else if (countTutorial == 3)
        {
            DOTween.Play("Tutorial_Blackboard_FadeOut");
        }
        else if (countTutorial == 4)
        {
            // point line
            objPointLine_2.transform.position = new Vector3(12.86f, -1.24f, 0);
            
            // Button Active
            GameObject.Find("CarpetFind_Button_0_2").GetComponent<CanvasGroup>().interactable = true;

            // Finger
            objFinger = Instantiate(prefabFinger, new Vector3(-0.68f, -3.32f, 0.0f), Quaternion.identity);

            // Timer
            GetComponent<TutorialTimer>().StartTimer();
        }
        else if (countTutorial == 5)
        {
            // timer
            GetComponent<TutorialTimer>().StopTimer();

            // group layer
            objQuestionButton.GetComponent<Canvas>().sortingLayerName = "GameObject";
            // Step 5 stops the wait timer from step 4, lowers both buttons, locks OK and Cancel,
            // removes the finger and plays bubble 1.
            objQuestionButton.GetComponent<Canvas>().sortingOrder = 1;

            objQuestionButton_2.GetComponent<Canvas>().sortingLayerName = "GameObject";
            objQuestionButton_2.GetComponent<Canvas>().sortingOrder = 1;

            // off Button
            GameObject.Find("Button_Ok").GetComponent<CanvasGroup>().interactable = false;
            GameObject.Find("Button_Cancel").GetComponent<CanvasGroup>().interactable = false;

            // delete finger
            Destroy(objFinger);

            // bubble 1
            DOTween.Play("FindCarpet_Tutorial_Bubble_01");
            DOTween.Play("FindCarpet_Tutorial_Bubble1_FadeOut");
        }
        else if (countTutorial == 6)
        {
            // Timer
            GetComponent<TutorialTimer>().StartTimer();

            // On cancel Button
            GameObject.Find("Button_Cancel").GetComponent<CanvasGroup>().interactable = true;

            // finger
            objFinger = Instantiate(prefabFinger, new Vector3(-1.94f, -3.44f, 0.0f), Quaternion.identity);
        }
        else if(countTutorial == 7)
        {
            GameObject.Find("CarpetFind_Button_0_2").GetComponent<CanvasGroup>().interactable = false;

            // timer
            GetComponent<TutorialTimer>().StopTimer();

            // delete finger
            Destroy(objFinger);


            // point line - again
            objPointLine_2.transform.position = GameObject.Find("CarpetFind_Button_0_1").transform.position;
            objPointLine_2.GetComponent<TutorialBlank>().StartBlank();
        }
        else if (countTutorial == 8)
        {
            Destroy(objPointLine_2);
            objPointLine_2 = null;

            StartCoroutine("StartAgainCorrectButtonFinger");
        }
        else if(countTutorial == 9)
        {
            // timer
            GetComponent<TutorialTimer>().StopTimer();

            // off Button
            GameObject.Find("Button_Ok").GetComponent<CanvasGroup>().interactable = false;
            // Step 9 repeats step 5 with bubble 2; step 10 then enables OK with a finger and
            // timer.
            GameObject.Find("Button_Cancel").GetComponent<CanvasGroup>().interactable = false;

            // delete finger
            Destroy(objFinger);

            // bubble 2
            DOTween.Play("FindCarpet_Tutorial_Bubble_02");
            DOTween.Play("FindCarpet_Tutorial_Bubble2_FadeOut");
        }
        else if (countTutorial == 10)
        {
            // Timer
            GetComponent<TutorialTimer>().StartTimer();

            // On Ok Button
            GameObject.Find("Button_Ok").GetComponent<CanvasGroup>().interactable = true;

            // finger
            objFinger = Instantiate(prefabFinger, new Vector3(3.5f, -3.44f, 0.0f), Quaternion.identity);
        }
        else if(countTutorial == 11)
        {
            // timer
            GetComponent<TutorialTimer>().StopTimer();

            // delete finger
            Destroy(objFinger);
            objFinger = null;

            StartCoroutine("Tutorial_End");
        }

        countTutorial++;
    }

    /// <summary>
    /// After 0.75 s, starts the timer, enables button 0_1 and spawns a finger, which step 9
    /// destroys.
    /// </summary>
    IEnumerator StartAgainCorrectButtonFinger()
    {
        yield return new WaitForSeconds(0.75f);

        GetComponent<TutorialTimer>().StartTimer();

        // On correct Button
        GameObject.Find("CarpetFind_Button_0_1").GetComponent<CanvasGroup>().interactable = true;

        // finger
        objFinger = Instantiate(prefabFinger, new Vector3(-2.26f, -3.32f, 0.0f), Quaternion.identity);
    }

    /// <summary>
    /// After 1.5 s, fades stage 0 out through the CarpetFind component on the object named Main
    /// Camera, which must exist.
    /// </summary>
    IEnumerator Tutorial_End()
    {
        yield return new WaitForSeconds(1.5f);

        GameObject.Find("Main Camera").GetComponent<CarpetFind>().StartStageFadeOut();
    }

    /// <summary>
    /// With true, re-enables the button the current step waits on, keyed by countTutorial: 4 to 6
    /// button 0_2, 7 Cancel (enabled in step 6), 8 to 10 button 0_1, 11 OK (enabled in step 10);
    /// other counts change nothing.
    /// </summary>
    public void PopupCloseEnableButton(bool isEnable)
    {
        if (isEnable == true)
        {
            if(countTutorial == 4 || countTutorial == 5 || countTutorial == 6)
            {
                GameObject.Find("CarpetFind_Button_0_2").GetComponent<CanvasGroup>().interactable = true;
            }
            else if (countTutorial == 7)
            {
                GameObject.Find("Button_Cancel").GetComponent<CanvasGroup>().interactable = true;
            }
            else if (countTutorial == 8 || countTutorial == 9 || countTutorial == 10)
            {
                GameObject.Find("CarpetFind_Button_0_1").GetComponent<CanvasGroup>().interactable = true;
            }
            else if (countTutorial == 11)
            {
                GameObject.Find("Button_Ok").GetComponent<CanvasGroup>().interactable = true;
            }
        }
        else
        {
            // GameObject.Find returns null for an inactive Button_Ok, so while OK is hidden the
            // two choice buttons are locked instead of OK and Cancel.
            GameObject obj = GameObject.Find("Button_Ok");
            if (obj != null)
            {
                obj.GetComponent<CanvasGroup>().interactable = false;

                GameObject.Find("Button_Cancel").GetComponent<CanvasGroup>().interactable = false;
            }
            else
            {
                GameObject.Find("CarpetFind_Button_0_1").GetComponent<CanvasGroup>().interactable = false;
                GameObject.Find("CarpetFind_Button_0_2").GetComponent<CanvasGroup>().interactable = false;
            }
        }
    }

    public void ReturnButtonOrder()
    {
    }
}
