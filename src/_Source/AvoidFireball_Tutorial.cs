/*
 * Runs the fireball quiz tutorial by moving question elements between sorting layers and blinking
 * a pointer line. countTutorial tracks the step. StartTutorial starts the first blink and sets it
 * to 1; each CallbackBlank runs the step for its current value and then increments it, so calls
 * must come in order. AvoidFireball calls CallbackBlank when an answer is picked on stage 0.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class AvoidFireball_Tutorial : MonoBehaviour
{
    public GameObject objPointLine_1;
    public GameObject objTutorial_7;
    public GameObject objQuestion;
    public GameObject objQuestionLine;
    public GameObject objQuestionBox;
    public GameObject objQuestion_Button;
    public GameObject[] objButtons;
    public GameObject prefabFinger;
    private GameObject objFinger;

    // 튜토리얼 카운트 체크용
    int countTutorial = 0;

    void Start ()
    {
        
    }

    void Update ()
    {
        
    }

    /// <summary>
    /// Moves the question canvas, line and box into the Tutorial sorting layer and locks all four
    /// answer buttons; objButtons needs at least four entries.
    /// </summary>
    public void SetTutorial()
    {
        // 포인팅 라인 띄우기
        objQuestion.GetComponent<Canvas>().sortingLayerName = "Tutorial";
        objQuestion.GetComponent<Canvas>().sortingOrder     = 3;
        objQuestionLine.GetComponent<SpriteRenderer>().sortingLayerName = "Tutorial";
        objQuestionLine.GetComponent<SpriteRenderer>().sortingOrder     = 2;
        objQuestionBox.GetComponent<SpriteRenderer>().sortingLayerName  = "Tutorial";
        objQuestionBox.GetComponent<SpriteRenderer>().sortingOrder      = 3;
        // 버튼 조작 잠금
		for(int i = 0; i < 4; i++)
        {
        	objButtons[i].GetComponent<CanvasGroup>().interactable = false;
        }
    }

    public void StartTutorial()
    {
		StartCoroutine("Tutorial_Start");
        // Incremented right after the coroutine starts, which waits 1.5 s before blinking, so the
        // first CallbackBlank sees countTutorial == 1.
        countTutorial++;
    }

    private IEnumerator Tutorial_Start()
	{
		yield return new WaitForSeconds(1.5f);
		objPointLine_1.transform.localScale = new Vector3(1.0f, 1.05f, 1.0f);
        objPointLine_1.transform.position	= new Vector3(0, 1.84f, 0);
		objPointLine_1.GetComponent<TutorialBlank>().StartBlank();
    }

    public void CallbackBlank()
    {
        // 문제에 대한 설명 띄우기
        if (countTutorial == 1)
        {
            // Step 1: returns the question parts to their normal layers, sends the answer buttons'
            // canvas back into the Tutorial layer, and blinks the pointer line over a lower,
            // taller area.
            objQuestion.GetComponent<Canvas>().sortingLayerName = "TopUI";				 // objQuestion Order 수정
            objQuestion.GetComponent<Canvas>().sortingOrder = 5;
            objQuestionLine.GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";     // objQuestionLine Order 수정
            objQuestionLine.GetComponent<SpriteRenderer>().sortingOrder = 8;
            objQuestionBox.GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";      // objQuestionBox Order 수정
            objQuestionBox.GetComponent<SpriteRenderer>().sortingOrder = 9;
            objQuestion_Button.GetComponent<Canvas>().sortingLayerName = "Tutorial";            // 버튼 Order 뒤로 보내기
            objQuestion_Button.GetComponent<Canvas>().sortingOrder = 3;
            objPointLine_1.transform.localScale = new Vector3(0.88f, 1.4f, 1.1f);
            objPointLine_1.transform.position = new Vector3(0.0f, 0.6f, 0);
            objPointLine_1.GetComponent<TutorialBlank>().StartBlank();
		}
        // 블랙보드 닫고 정답 버튼 확인
        else if (countTutorial == 2)
        {
            DOTween.Play("Tutorial_Blackboard_FadeOut");
        }
        // 문제 타임 시작, 정답 버튼 조작 시작
        else if(countTutorial == 3)
        {
            // Step 3: after 2.5 s, StartSetFinger unlocks the answer and shows the finger.
            StartCoroutine("StartSetFinger");
        }
        // 정답 버튼 선택 후 문제 튜토리얼 종료
        else if(countTutorial == 4)
        {
            // Step 4 follows the stage-0 answer in AvoidFireball: it stops the tutorial timer,
            // removes the finger and moves objTutorial_7 onto the question box.
            GetComponent<TutorialTimer>().StopTimer();
            Destroy(objFinger);
            objFinger = null;
            objTutorial_7.transform.position = objQuestionBox.transform.position;
        }
        countTutorial++;
    }

    IEnumerator StartSetFinger()
    {
        yield return new WaitForSeconds(2.5f);
        // Only the third button is unlocked. It is the stage-0 correct answer, since
        // correctNumber[0] is 3 and answers count from 1.
        objButtons[2].GetComponent<CanvasGroup>().interactable = true;
        objFinger = Instantiate(prefabFinger, new Vector3(1.53f, -0.08f, 0), Quaternion.identity);
        GetComponent<TutorialTimer>().StartTimer();
    }

    // 튜토리얼 팝업 창 결과에 따른 버튼 조작 가능, 불가능 설정함수
    public void PopupCloseEnableButton(bool isEnable)
    {
        // Affects only the third button; the other three stay locked.
        objButtons[2].GetComponent<CanvasGroup>().interactable = isEnable;
    }

    public void ReturnButtonOrder()
    {
        // Destroys objTutorial_7 and puts the answer buttons' canvas back on TopUI order 5,
        // undoing step 1.
        Destroy(objTutorial_7);
        objTutorial_7 = null;
        objQuestion_Button.GetComponent<Canvas>().sortingLayerName = "TopUI";            // 버튼 Order 원상복귀
        objQuestion_Button.GetComponent<Canvas>().sortingOrder = 5;
    }
}
