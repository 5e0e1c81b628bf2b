/*
 * Runs a timed word-concept quiz. Stage 0 is the tutorial, stages below maxImageStage show picture
 * boards and image buttons, and later stages show three text prompts and five text answers taken
 * from one row of QuestionTextList. An answer through checkCorrect or a timeout through timerOver
 * adds a record and locks the round with isGameOver. nextStage then either restarts the timer and
 * builds the next question through startReadyIn, or, past the last stage, serialises every record
 * to JSON for NetworkHttp and shows the loading popup. Named DOTween tweens drive the transitions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Serialisable so that JsonUtility can write it inside HardepQuestionRecordList.
/// </summary>
[System.Serializable]
public class HardepQuestionRecord
{
    public int No;                  //문제 번호
    public int isCorrect;           //문제 결과 ( 정답 : 1, 오답 : 0)
    public int elapsedTime;         //소비 시간
    public int selectNumber;        //선택한 번호
}

/// <summary>
/// JsonUtility cannot serialise a bare List at top level, so the records are wrapped in an object
/// with a single recordResult field.
/// </summary>
[System.Serializable]
public class HardepQuestionRecordList
{
    public List<HardepQuestionRecord> recordResult;
}

public class HardepQuestion : MonoBehaviour
{

    public GameObject objTitleTimer;
    public GameObject[] objImageButton;
    public GameObject[] objTextButton;
    public GameObject[] objQuestionBoard;
    public Text[] objQuestionText;

    private int stage;
    private TitleTimeBar objTitleTimer_TitleBar;
    private HardepQuestionRecordList recordList;

    public bool isEnable;
    private bool isGameOver;
    private bool isSkipGame = true;
    /// <summary>
    /// Stages 0 to 2 use images; from stage 3 onward, QuestionTextList row stage - 3 is used.
    /// </summary>
    static int maxImageStage = 3;
    /// <summary>
    /// Overwritten per package in StartTutorialEnd_ReadyIn; the last stage played is maxStage - 1.
    /// </summary>
    private int maxStage = 17;
    private float maxTimerTime = 30.0f;

    /// <summary>
    /// In each row, columns 0-2 are the three prompt texts and columns 3-7 are the labels for text
    /// buttons 0 to 4. The 14 rows cover stages 3 to 16.
    /// </summary>
    private string[,] QuestionTextList = new string[14, 8]
    {
        { "닭", "병아리", "소", "망아지", "송아지", "젖소", "얼룩말", "코뿔소" },
        { "무겁다", "가볍다", "크다", "거대하다", "길다", "많다", "짧다", "작다" },
        { "왼쪽", "오른쪽", "위", "꼭대기", "아래", "밖", "옆", "안" },
        { "방법", "어떻게", "장소", "왜", "언제", "누구와", "무엇을", "어디에" },
        { "길이", "자", "무게", "지렛대", "저울", "온도계", "부피", "중량" },
        { "구두", "운동화", "바지", "신발", "잠옷", "치마", "양말", "발찌" },
        { "서론", "결론", "시작", "본론", "마디", "중간", "서두", "끝" },
        { "분류", "구분", "방해", "도전", "강요", "강화", "훼방", "협조" },
        { "눈", "안경", "귀", "보청기", "귀마개", "청력계", "귀걸이", "모자" },
        { "깨끗한", "더러운", "생산", "지출", "공급", "소비", "매출", "수요" },
        { "후퇴", "후진", "체념", "곤경", "운명", "이념", "생각", "단념" },
        { "사랑", "증오", "기쁨", "슬픔", "행복", "분노", "불안", "쾌락" },
        { "매연", "환경오염", "과식", "소화불량", "폭식", "외식", "군것질", "음식" },
        { "도움", "보탬", "윤리", "판사", "범죄", "공정", "도덕", "선행" },
    };
    /// <summary>
    /// Indexed by stage, with 17 entries for stages 0 to 16, and compared with the selectNumber
    /// that a button reports.
    /// </summary>
    private int[] correctNumber = { 4, 4, 3, 2, 5, 2, 5, 2, 3, 5, 4, 1, 3, 5, 1, 1, 4 };

    // Start is called before the first frame update
    void Start()
    {
        objTitleTimer_TitleBar = objTitleTimer.GetComponent<TitleTimeBar>();
        // The 30 s target matches maxTimerTime, which checkCorrect uses to work out elapsed time.
        objTitleTimer_TitleBar.setTargetTimer(30.0f);
        stage = 0;
        recordList = new HardepQuestionRecordList();
        recordList.recordResult = new List<HardepQuestionRecord>();

        // Builds the stage 0 (tutorial) question immediately.
        StartCoroutine("createQuestion");
    }

    /// <summary>
    /// Fills records No 1 to 12 with random values, then serialises and stores them as nextStage
    /// does, and also posts them straight away.
    /// </summary>
    private void TestServerSend()
    { 
        for (int i = 1; i < 13; i++)
        {
            HardepQuestionRecord record = new HardepQuestionRecord();
            record.No = i;
            record.elapsedTime = Random.Range(10, 20);
            record.selectNumber = Random.Range(1, 6);
            record.isCorrect = Random.Range(0, 2);
            recordList.recordResult.Add(record);
        }
        string strJsonData = JsonUtility.ToJson(recordList);
        Debug.Log(strJsonData);

        NetworkHttp.Instance.SetPostJsonData(strJsonData);
        NetworkHttp.Instance.PostGameResult((int)Loading_SendData.MinigameType.HardepQuestion);
    }

    public void StartStage()
    {
        // Start Stage

        if (stage < maxImageStage)
        {
            DOTween.Play("HardepFadeIn");
            // Restart with true replays the tween including its start delay; the second pair of
            // tweens depends on whether the stage shows images or text.
            DOTween.Restart("HardepFadeIn", true);
            DOTween.Play("HardepImageButtonFadeIn");
            DOTween.Restart("HardepImageButtonFadeIn", true);
        }
        else
        {
            DOTween.Play("HardepFadeIn");
            DOTween.Restart("HardepFadeIn", true);
            DOTween.Play("HardepTextFadeIn");
            DOTween.Restart("HardepTextFadeIn", true);
            DOTween.Play("HardepTextButtonFadeIn");
            DOTween.Restart("HardepTextButtonFadeIn", true);
        }
    }

    /// <summary>
    /// Only text buttons get the flag pushed to them; image buttons read isEnable themselves every
    /// frame.
    /// </summary>
    public void SetEnableButtons(bool _isEnable)
    {
        isEnable = _isEnable;
        for (int i = 0; i < 5; i++)
        {
            objTextButton[i].GetComponent<HardepTextButton>().SetEnable(_isEnable);
        }
    }

    public int GetCurrentStage()
    {
        return stage;
    }

    IEnumerator createQuestion()
    {
        // The board sprite index is stage + 1, so index 0 stays free for the board used in text
        // stages; for example, stage 2 shows board sprite 3.
        if (stage < maxImageStage)
        {
            objQuestionBoard[0].GetComponent<HardepQuestionBoard>().SetBoardImage(stage + 1);
            objQuestionBoard[1].GetComponent<HardepQuestionBoard>().SetBoardImage(stage + 1);
            for (int i = 0; i < 5; i++)
            {
                objImageButton[i].GetComponent<HardepImageButton>().SetSprImage();
            }
        }
        else
        {
            objQuestionBoard[0].GetComponent<HardepQuestionBoard>().SetBoardImage(0);
            objQuestionBoard[1].GetComponent<HardepQuestionBoard>().SetBoardImage(0);

            // Text stages read the row stage - maxImageStage; for example, stage 5 reads row 2,
            // whose prompts are the first three words and whose answers are the last five.
            objQuestionText[0].text = QuestionTextList[stage - maxImageStage, 0];
            objQuestionText[1].text = QuestionTextList[stage - maxImageStage, 1];
            objQuestionText[2].text = QuestionTextList[stage - maxImageStage, 2];

            for (int i = 0; i < 5; i++)
            {
                objImageButton[i].SetActive(false);
                objTextButton[i].SetActive(false);
                objTextButton[i].SetActive(true);
                objTextButton[i].GetComponent<HardepTextButton>().SetText(QuestionTextList[stage - maxImageStage, i + 3]);
            }
        }
        // All the work is done before this first yield, so the question is complete as soon as the
        // coroutine starts.
        yield return null;
    }

    public void checkCorrect(int selectNumber)
    {
        // isGameOver makes later clicks or a timeout in the same round do nothing until nextStage
        // clears it.
        if (isGameOver)
            return;

        // 여기서 튜토리얼 처리
        if (stage == 0)
        {
            // In stage 0 a click only advances the tutorial; no record is added and the round is
            // not locked.
            GameObject.Find("Tutorial").GetComponent<Hardep_Tutorial>().CallbackBlank();
        }
        else
        {
            isGameOver = true;

            objTitleTimer_TitleBar.StopTimer();
            SetEnableButtons(false);

            DOTween.Play("HardepFadeOut");
            DOTween.Restart("HardepFadeOut", true);

            questionTextFadeOut();

            HardepQuestionRecord record = new HardepQuestionRecord();
            record.No = stage;
            // elapsedTime is maxTimerTime minus getCurrentTime(), cast to int, which truncates;
            // for example, 30 - 18.6 stores 11.
            record.elapsedTime = (int)(maxTimerTime - objTitleTimer_TitleBar.getCurrentTime());
            record.selectNumber = selectNumber;
            if (correctNumber[stage] == selectNumber)
            {
                record.isCorrect = 1;
                Debug.Log("checkCorrect is Yes");
            }
            else
            {
                record.isCorrect = 0;
                Debug.Log("checkCorrect is No");
            }
            recordList.recordResult.Add(record);
        }
    }

    public void questionTextFadeOut()
    {
        // Only text stages have prompts to fade; image stages leave the text untouched.
        if (stage >= maxImageStage)
        {
            for (int i = 0; i < 3; i++)
            {
                objQuestionText[i].DOFade(0.0f, 1.0f).SetEase(Ease.InExpo);
            }
        }
    }

    public void timerOver()
    {
        // Time-out

        if (isGameOver)
            return;

        isGameOver = true;

        objTitleTimer_TitleBar.StopTimer();
        SetEnableButtons(false);

        // A timeout is recorded as wrong, with selectNumber 0 and the full 30 s.
        HardepQuestionRecord record = new HardepQuestionRecord();
        record.No = stage;
        record.elapsedTime = (int)(maxTimerTime);
        record.selectNumber = 0;
        record.isCorrect = 0;
        recordList.recordResult.Add(record);

        DOTween.Play("TimeOver");
        DOTween.Restart("TimeOver", true);
    }

    public void nextStage()
    {
        // Next Stage

        stage++;

        // With package 2, play runs from stage 3 to stage 14 and the send happens when stage
        // reaches 15, so each package plays 12 questions.
        if (stage > maxStage - 1)
        {
            string strJsonData = JsonUtility.ToJson(recordList);
            Debug.Log(strJsonData);
            
            // This only stores the JSON; the post itself is made later by PostGameResult, which
            // Loading_SendData.StartSendData calls.
            NetworkHttp.Instance.SetPostJsonData(strJsonData);

            DOTween.Play("LoadingPopup_FadeIn");
        }
        else
        {
            isGameOver = false;

            // Stage 1 is only reached straight after the tutorial, so it plays the tutorial-end
            // tween instead, and StartTutorialEnd_ReadyIn then sets stage to the package's first
            // question.
            if (stage > 1)
            {
                StartCoroutine("startReadyIn");

                objTitleTimer_TitleBar.InitTimer();
            }
            else
            {
                DOTween.Play("Tutorial_End_FadeIn");
                DOTween.Restart("Tutorial_End_FadeIn", true);
            }
        }
    }

    public void StartTutorialEnd_ReadyIn()
    {
        // Package 1 plays stages 1 to 12, package 2 plays 3 to 14, and package 3 plays 5 to 16.
        // Any other value leaves stage at 1 and maxStage at 17.
        if (GameData.Instance.GetPackage() == 1)
        {
            stage = 1;
            maxStage = 13;
        }
        else if (GameData.Instance.GetPackage() == 2)
        {
            stage = 3;
            maxStage = 15;
        }
        else if (GameData.Instance.GetPackage() == 3)
        {
            stage = 5;
            maxStage = 17;
        }

        StartCoroutine("startReadyIn");
        objTitleTimer_TitleBar.InitTimer();
    }
    IEnumerator startReadyIn()
    {
        // After the 1.2 s wait the question is built, and then the ReadyIn tween is restarted.
        yield return new WaitForSeconds(1.2f);
        StartCoroutine("createQuestion");

        DOTween.Restart("ReadyIn", true);
    }

    // Update is called once per frame
    void Update()
    {
        // Test mode only: Escape quits, and A jumps once to the loading popup without storing new
        // result JSON; isSkipGame limits this to one use.
        if (GameData.Instance.isTest)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.Quit();
            }
            else if (Input.GetKey(KeyCode.A) && isSkipGame)
            {
                isSkipGame = false;
                DOTween.Play("LoadingPopup_FadeIn");
            }
        }
    }
}
