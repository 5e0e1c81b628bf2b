/*
 * Plays a scripted tutorial on the StopEngine attached to Main Camera as a sequence of numbered
 * steps. StartTutorial blocks input and, after a 1.5 s delay, blinks the first point line. Each
 * call to CallbackBlank performs the step for the current countTutorial value and then increments
 * it. In this class, CallbackBlank is called from drop tweens, from the delay coroutines, and from
 * CreateTutorialObject when a drop lands. The sequence walks through four drops and finally clears
 * isTutorial so that StopEngine starts scoring.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class StopEngine_Tutorial : MonoBehaviour
{
    // 게임 시작전에 튜토리얼이 나오면 살짝의 텀을 주고 튜토리얼 보여주기
    public GameObject[] objSpeechBubble;
    public GameObject[] objPointLine;
    public GameObject[] objMouse;

    private int countTutorial;
    private StopEngine stopEngine;
    private GameObject dropObject;

    /// <summary>
    /// Counts the drops spawned so far; StartNextPointLineBlank uses it to choose where the point
    /// line blinks next.
    /// </summary>
    private int countObject = 0;

    // Start is called before the first frame update
    void Start()
    {
    }


    void Update()
    {

    }

    public void StartTutorial()
    {
        Cursor.visible = false;
      // Found by object name, so the StopEngine must sit on the object named Main Camera.
      stopEngine = GameObject.Find("Main Camera").GetComponent<StopEngine>();
      stopEngine.isEnable = false;

      StartCoroutine("Tutorial_Start");
      // The counter is incremented right away while the coroutine pauses for 1.5 s, so the first
      // CallbackBlank call sees step 1.
      countTutorial++;
    }

    // 아루의 말풍선 형성
    IEnumerator Tutorial_Start()
    {
      yield return new WaitForSeconds(1.5f);

      // 포인트 라인 위치 변경
      objPointLine[0].transform.position = new Vector3(-0.65f, -0.64f, 0.0f);
      objPointLine[0].GetComponent<TutorialBlank>().StartBlank();
    }

    // 기본적인 문제
    // 1. 깜빡임 끝
    // 2. 포인트 라인을 옮기고 다시 깜빡이게 해줌.
    // 3. 깜빡임 끝
    // 4. 물 생성
    // 5. 물이 20% 정도 왔을 때 말풍선 생성 및 클릭 손가락 생성

    public void CallbackBlank()
    {
      // Step 1 spawns an oil drop (type 2) in lane 0 that parks at y -1.79 after 5.5 s. Its
      // landing calls back into step 2.
      if (countTutorial == 1)
      {
        // 기름 생성
        dropObject = stopEngine.CreateTutorialObject(null, 2, -1.79f, 5.5f);
        countObject++;
      }
      else if (countTutorial == 2)
      {
        // 포인트 라인 5:42 - 클릭 안할시
        objPointLine[1].transform.position = new Vector3(-0.637f, -2.34f, 0.0f);
        objPointLine[1].GetComponent<TutorialBlank>().StartBlank();
      }
      else if (countTutorial == 3)
      {
        // Steps 3 and 9 nudge the parked drop down to -2.34 in 0.8 s. The completion runs step 4
        // or 10, because countTutorial has already advanced by then.
        dropObject.transform.DOLocalMoveY(-2.34f, 0.8f).SetEase(Ease.Linear).SetAutoKill(true).OnComplete(() =>
        {
          CallbackBlank();
        });
      }
      else if (countTutorial == 4)
      {
        // 손가락 5:69 - 클릭 할시
        objMouse[0].transform.position = new Vector3(-1.93f, -3.02f, 0.0f);
        // 튜토리얼 말풍선 5:52
        DOTween.Play("StopEngine_SpeechBubble_01_FadeIn");

        // Turns input on for button 0 only, so StopEngine judges a press in lane 0.
        stopEngine.tutorialMouseButton = 0;
        stopEngine.isEnable = true;

        GetComponent<TutorialTimer>().StartTimer();
      }
      else if (countTutorial == 5)
      {
        // The point line is parked off screen at x 12 instead of being destroyed, because step 8
        // moves it back.
        GetComponent<TutorialTimer>().StopTimer();
        stopEngine.isEnable = false;

        // 포인트 라인 1-129
        objPointLine[1].transform.position = new Vector3(12.0f, -2.34f, 0.0f);

        Destroy(objMouse[0]);
        objMouse[0] = null;
        Destroy(objSpeechBubble[0]);
        objSpeechBubble[0] = null;

        // 2-16 OOO 글자 생성
        DOTween.Play("Great_O_FadeIn");
      }
      else if (countTutorial == 6)
      {
        StartCoroutine("StartNextPointLineBlank");
      }
      else if (countTutorial == 7)
      {
        // 물 생성
        dropObject = stopEngine.CreateTutorialObject(null, 3, -1.79f, 5.5f);
        countObject++;
      }
      else if (countTutorial == 8)
      {
        // 포인트 라인 5:42 - 클릭 안할시
        objPointLine[1].transform.position = new Vector3(0.667f, -2.34f, 0.0f);
        objPointLine[1].GetComponent<TutorialBlank>().StartBlank();
      }
      else if (countTutorial == 9)
      {
        dropObject.transform.DOLocalMoveY(-2.34f, 0.8f).SetEase(Ease.Linear).SetAutoKill(true).OnComplete(() =>
        {
          CallbackBlank();
        });
      }
      else if (countTutorial == 10)
      {
        // 손가락 5:69 - 클릭 할시
        objMouse[1].transform.position = new Vector3(1.99f, -3.02f, 0.0f);
        // 튜토리얼 말풍선 5:52
        DOTween.Play("StopEngine_SpeechBubble_02_FadeIn");

        stopEngine.tutorialMouseButton = 1;
        stopEngine.isEnable = true;

        GetComponent<TutorialTimer>().StartTimer();
      }
      else if (countTutorial == 11)
      {
        GetComponent<TutorialTimer>().StopTimer();
        stopEngine.isEnable = false;

        Destroy(objPointLine[1]);
        objPointLine[1] = null;
        Destroy(objMouse[1]);
        objMouse[1] = null;
        Destroy(objSpeechBubble[1]);
        objSpeechBubble[1] = null;

        // 2-16 OOO 글자 생성
        DOTween.Restart("Great_O_FadeIn", true);
      }
      else if (countTutorial == 12)
      {
        StartCoroutine("StartNextPointLineBlank");
      }
      else if (countTutorial == 13)
      {
        // 물 생성
        dropObject = stopEngine.CreateTutorialObject(null, 1, -2.34f, 6.3f);
        countObject++;
      }
      else if (countTutorial == 14)
      {
        // 손가락 5:69 - 클릭 할시
        objMouse[2].transform.position = new Vector3(-1.93f, -3.02f, 0.0f);
        objMouse[2].GetComponent<TutorialFinger>().StartFingerTouch();

        // 튜토리얼 말풍선 5:52
        DOTween.Play("StopEngine_SpeechBubble_03_FadeIn");
      }
      else if (countTutorial == 15)
      {
        // objMouse[2] is only hidden here, because step 19 shows it again.
        objMouse[2].SetActive(false);

        Destroy(objSpeechBubble[2]);
        objSpeechBubble[2] = null;

        // Steps 15 and 20 move the drop to -2.65. Steps 16 and 21 then wait 1 s in
        // StartDelayToCallback before the drop is removed.
        dropObject.transform.DOLocalMoveY(-2.65f, 0.5f).SetEase(Ease.Linear).SetAutoKill(true).OnComplete(() =>
        {
          CallbackBlank();
        });
      }
      else if (countTutorial == 16)
      {
        StartCoroutine("StartDelayToCallback");
      }
      else if (countTutorial == 17)
      {
        Destroy(dropObject);
        dropObject = null;

        // 포인트 라인 5:42 - 클릭 안할시
        objPointLine[0].transform.position = new Vector3(0.65f, -0.64f, 0.0f);
        objPointLine[0].GetComponent<TutorialBlank>().StartBlank();
      }
      else if (countTutorial == 18)
      {
        Destroy(objPointLine[0]);
        objPointLine[0] = null;

        dropObject = stopEngine.CreateTutorialObject(null, 4, -2.34f, 6.3f);
        countObject++;
      }
      else if (countTutorial == 19)
      {
        objMouse[2].SetActive(true);
        // 손가락 5:69 - 클릭 할시
        objMouse[2].transform.position = new Vector3(1.99f, -3.02f, 0.0f);
        objMouse[2].GetComponent<TutorialFinger>().StartFingerTouch();
        // 튜토리얼 말풍선 5:52
        DOTween.Play("StopEngine_SpeechBubble_04_FadeIn");
      }
      else if (countTutorial == 20)
      {
        Destroy(objMouse[2]);
        objMouse[2] = null;

        Destroy(objSpeechBubble[3]);
        objSpeechBubble[3] = null;

        dropObject.transform.DOLocalMoveY(-2.65f, 0.5f).SetEase(Ease.Linear).SetAutoKill(true).OnComplete(() =>
        {
          CallbackBlank();
        });
      }
      else if (countTutorial == 21)
      {
        StartCoroutine("StartDelayToCallback");
      }
      else if (countTutorial == 22)
      {
        Destroy(dropObject);
        dropObject = null;

        GetComponent<TutorialTimer>().StopTimer();
        stopEngine.isEnable = false;
        // Clearing isTutorial makes StopEngine accept both buttons and record results. isEnable
        // stays false until another caller, such as PopupCloseEnableButton, sets it.
        stopEngine.isTutorial = false;

        // 튜토리얼 별표 받아서 넘어가기
        StartCoroutine("StartTutorialEnd");
      }

      // This increment runs after every branch, including those whose callback fires later. A call
      // after step 22 matches no branch and only increments.
      countTutorial++;
    }

    private IEnumerator StartDelayToCallback()
    {
      yield return new WaitForSeconds(1.0f);
      CallbackBlank();
    }


    // 딜레이 간격을 주고 다음 포인트 라인 실행
    private IEnumerator StartNextPointLineBlank()
    {
      yield return new WaitForSeconds(0.5f);

      if (countObject == 1)
      {
        objPointLine[0].transform.position = new Vector3(0.65f, -0.64f, 0.0f);
        objPointLine[0].GetComponent<TutorialBlank>().StartBlank();
      }
      else if (countObject == 2)
      {
        objPointLine[0].transform.position = new Vector3(-0.65f, -0.64f, 0.0f);
        objPointLine[0].GetComponent<TutorialBlank>().StartBlank();
      }
    }

    // 마무리 부분
    private IEnumerator StartTutorialEnd()
    {
      yield return new WaitForSeconds(1.5f);

      DOTween.Play("Tutorial_End_FadeIn");
      Cursor.visible = true;
    }

    /// <summary>
    /// Input and cursor are switched together: true enables presses and hides the cursor, and false
    /// disables presses and shows it.
    /// </summary>
    public void PopupCloseEnableButton(bool isEnable)
    {
        stopEngine.isEnable = isEnable;
        Cursor.visible = !isEnable;
    }

    public void ReturnButtonOrder()
    {
    }
}
