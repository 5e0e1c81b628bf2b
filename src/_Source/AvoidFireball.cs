/*
 * Runs a staged number-sequence quiz: each stage types out a sequence, labels four answer buttons
 * and runs a countdown. Stage data is held in parallel tables indexed by stage. An answer or a
 * timeout sets isGameOver so that only the first one counts; either path flies the carpet to a
 * button and builds a result record. Once the carpet arrives after an answer, the fireballs drop
 * except the one above the correct button. Stage 0 is an unrecorded tutorial. nextStage resets the
 * fireballs and timer, advances the stage, and at maxStage hands the records to NetworkHttp as
 * JSON.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One answer result: isCorrect is 0 or 1, elapsedTime is maxTimerTime minus the timer's current
/// value truncated (the full 60 on timeout), and selectNumber is the 1-based button picked, or 0 on
/// timeout.
/// </summary>
[System.Serializable]
public class AvoidFireballRecord
{
    public int No;
    public int isCorrect;
    public int elapsedTime;
    public int selectNumber; 
}

/// <summary>
/// Wrapper so JsonUtility can serialize the list; the JSON holds a single recordResult array.
/// </summary>
[System.Serializable]
public class AvoidFireballRecordList
{
    public List<AvoidFireballRecord> recordResult;
}

public class AvoidFireball : MonoBehaviour
{
    /// <summary>
    /// Four fireballs whose index lines up with objButton; each needs an AVoidFireballObj so
    /// nextStage can reset it.
    /// </summary>
    public GameObject[] objFireball;
    /// <summary>
    /// Four answer buttons for answers 1 to 4; each needs a CanvasGroup and a child Text.
    /// </summary>
    public GameObject[] objButton;
    public GameObject objFlyCarpet;
    /// <summary>
    /// Index 0 is the answer-picked sound, index 1 the fireball launch sound.
    /// </summary>
    public AudioClip[] audioClip;

    public GameObject objQuestionText;
    public GameObject objQuestionBox;
    public GameObject objTitleTimer;

    /// <summary>
    /// Index into every stage table; 0 is the tutorial.
    /// </summary>
    public int stage;

    private AudioSource audioSource;
    private AvoidFireballRecordList recordList;

    // objQuestionText의 Text 컴포넌트
    private Text objQuestionText_Text;

    // objQuestionText의 RectTransform 컴포넌트
    private RectTransform objQuestionText_RectTransform;
    
    // objQuestionBox의 Transform 컴포넌트
    private Transform objQuestionBox_Transform;

    // objTitleTimer의 TitleTimeBar 컴포넌트
    private TitleTimeBar objTitleTimer_TitleBar;

    // fireball맞은 경우 체크
    private bool isCorrect;                                             

    // 연산 퀴즈의 배치
    private string[] questionList = { "1 - 3 - 5 - ", "4 - 6 - 8 - 10 - 12 - ", "23 - 19 - 15 - 11 - 7 - ", 
                                        "1 - 6 - 11 - 16 - 21 - ", "35 - 28 - 21 - 14 - 7 - ", 
                                        "9 - 10 - 12 - 15 - 19 - ", "1 - 2 - 4 - 8 - 16 - ", 
                                        "3 - 7 - 6 - 10 - 9 - ", "7 - 8 - 6 - 9 - 5 - ",
                                        "2 - 4 - 12 - 14 - 42 - ", "3 - 5 - 9 - 17 - 33 - ",
                                        "2 - 6 - 12 - 36 - 72 - ", "30 - 36 - 6 - 12 - 2 - "};
    // 각 스테이지 숫자 정보
    private int[ , ] questionNumber = { {9, 8, 7, 6},  {13, 14, 15, 16},   {5,  4, 3,  2},  
                                        {26, 28, 31, 36}, {3,  2,  1,  0},   {21, 24, 23, 27},  
                                        {18, 24, 32, 34}, {13, 12, 17, 14}, {3, 7, 8, 10},
                                        {44, 16, 56, 84}, {45, 49, 58, 65}, {196, 216, 256, 288},
                                        {6, 7, 8, 9} };
    // 정답의 숫자
    private int[] correctNumber = { 3, 2, 3, 1, 4, 2, 3, 1, 4, 1, 4, 2, 3 };
    
    // 타임오버의 숫자
    private int[] timeOverNumber = { 1, 4, 2, 3, 2, 1, 4, 4, 3, 2, 1, 3, 2 };

    // 스테이지 최대 수
    private int maxStage = 13;

    // 타이머 최대 타임
    private float maxTimerTime = 60f; // seconds

    // 게임 패키지에 따른 몇 번째 fireball을 없앨 것인가 정보
    private int avoidFireball = -1;
    
    // 게임이 끝난 경우 체크
    private bool isGameOver;

    // 게임 스킵 1회용
    private bool isSkipGame = true;

    /// <summary>
    /// Caches components, sets the timer length, labels the buttons for stage 0 and locks them
    /// until ButtonEnable. The record list is created here, so no record can be added before Start
    /// runs.
    /// </summary>
    void Start()
    { 
        objTitleTimer_TitleBar  = objTitleTimer.GetComponent<TitleTimeBar    >();
        objTitleTimer_TitleBar.setTargetTimer(maxTimerTime);
        objQuestionText_Text    = objQuestionText.GetComponent<Text          >();
        objQuestionText_RectTransform = objQuestionText.GetComponent<RectTransform>();
        objQuestionBox_Transform = objQuestionBox.GetComponent<Transform    >();

        stage = 0;

        audioSource = GetComponent<AudioSource>();

        StartCoroutine(createAvoidNumber());
        SetButtonEnable(false);

        // 서버에 올려줄 record List 초기화
        recordList = new AvoidFireballRecordList();
        recordList.recordResult = new List<AvoidFireballRecord>();
    }

    /// <summary>
    /// Builds eight random records and posts them: No 1 to 8, isCorrect 0 or 1, elapsedTime 1 to
    /// 60, selectNumber 2 to 4. They go into the same recordList used by real play.
    /// </summary>
    void TestServerSend()
    {
        for(int i = 1; i < 9; i++)
        {
            AvoidFireballRecord temp = new AvoidFireballRecord();

            temp.No = i;
            temp.isCorrect = UnityEngine.Random.Range(0, 2);
            temp.elapsedTime = (int)maxTimerTime - UnityEngine.Random.Range(0, 60);
            temp.selectNumber = UnityEngine.Random.Range(1, 4) + 1;

            recordList.recordResult.Add(temp);
        }

        string json = JsonUtility.ToJson(recordList);
        Debug.Log(json);
        NetworkHttp.Instance.SetPostJsonData(json);
        NetworkHttp.Instance.PostGameResult((int)Loading_SendData.MinigameType.AvoidFireball);
    }

    void QuestionBoxFadeIn()
    {
        // Stage 0 uses Play and later stages use Restart, so a named tween that already completed
        // once runs again from its start; the same pattern repeats below.
        if(stage == 0)
            DOTween.Play("AVoidQuestionBoxFadeIn");
        else
            DOTween.Restart("AVoidQuestionBoxFadeIn");        
    }

    // 튜토리얼인 경우 퀴즈 처음 시작 함수
    public void StartStage()
    {
        // Fades the quiz in and makes the text opaque at once, then types questionList[stage] over
        // 0.8 s; the question box fades in only after typing completes.
        if(stage == 0)
            DOTween.Play("AVoidFadeIn");
        else
            DOTween.Restart("AVoidFadeIn");

        // objQuestionText 준비(투명도 1로 설정)
        objQuestionText_Text.DOFade(1.0f, 0.0f).SetAutoKill();
        // Text를 순차적으로 화면에 출력 구현
        objQuestionText_Text.DOText(questionList[stage], 0.8f).SetEase(Ease.Linear).SetAutoKill().OnComplete(() =>
        {
            // 퀴즈 기호 boardAndQuestion 페이드인
            QuestionBoxFadeIn();
        });
    }
    // 페이드인이 끝난 후 버튼 클릭 가능 설정해줌
    public void ButtonEnable()
    {
        SetButtonEnable(true);
    }

    private void SetButtonEnable(bool isEnable)
    {
        // Assumes exactly four buttons in objButton, each with a CanvasGroup.
        for(int i = 0; i < 4; i++)
        {
            objButton[i].GetComponent<CanvasGroup>().interactable = isEnable;
        }
    }

    /// <summary>
    /// Sets up the current stage. All work comes before the single yield, so it finishes during the
    /// StartCoroutine call itself.
    /// </summary>
    private IEnumerator createAvoidNumber()
    {
        for(int i = 0; i < 4; i++)
        {
            // stage에 맞는 번호 설정
            objButton[i].SetActive(false);
            // Switching the button off and on again re-runs OnDisable and OnEnable on it and its
            // components.
            objButton[i].SetActive(true);
            objButton[i].GetComponentInChildren<Text>().text = questionNumber[stage, i] + "";

            // 버튼에 맞는 숫자의 폰트 사이즈 설정
            if(questionNumber[stage, i] < 10)
            {
                // One digit gets size 48, two digits 44, three or more 36; for example 196 in
                // stage 11 gets 36.
                objButton[i].GetComponentInChildren<Text>().fontSize = 48;
            }
            else if(questionNumber[stage, i] < 100)
            {
                objButton[i].GetComponentInChildren<Text>().fontSize = 44;
            }
            else
            {
                objButton[i].GetComponentInChildren<Text>().fontSize = 36;
            }
        }
        
        // 게임설정
        avoidFireball = -1;
        // Reopens the guard so the next answer or timeout is accepted.
        isGameOver = false;
        // 퀴즈 기호 boardAndQuestion 사이즈를 퀴즈 텍스트 길이에 맞게 조정
        objQuestionText_Text.text = questionList[stage];
        // The full text is set only to measure its width w. The text moves to x = -w/2 - 34.5 and
        // the box to that x plus w, then the text is cleared for StartStage to type. For w = 200:
        // text at -134.5, box at 65.5.
        float textWidth = objQuestionText_Text.preferredWidth;
        objQuestionText_RectTransform.localPosition = new Vector3((-textWidth / 2) - 34.5f, objQuestionText_RectTransform.localPosition.y, 0);
        objQuestionBox_Transform.localPosition = new Vector3(objQuestionText_RectTransform.localPosition.x + textWidth, objQuestionBox_Transform.localPosition.y, 0);
        objQuestionText_Text.text = string.Empty;

        yield return null;
    }

    /// <summary>
    /// Called when the carpet arrives: launches the fireballs, then plays the carpet success
    /// animation only if the last answer was right.
    /// </summary>
    private void startSucessAnimation()
    {
        startFirball();

        if(isCorrect)
        {
            // 날라가는 양탄자 sucess 애니메이션 실행
            objFlyCarpet.GetComponent<AvoidCarpet>().StartSuccessAnimation();
        }
    }

    /// <summary>
    /// Handles one answer, where index is 1-based (1 to 4). Any call after isGameOver is set, such
    /// as a second tap or a tap after timeout, is ignored.
    /// </summary>
    private void checkCorrectMoveCarpet(int index)
    {
        if(isGameOver)
            return;

        objTitleTimer_TitleBar.StopTimer();

        isGameOver = true;

        SetButtonEnable(false);
        audioSource.clip = audioClip[0];
        audioSource.Play();

        // Both branches fill the same fields and differ only in isCorrect. Stage 0 records are
        // built but dropped by the stage > 0 check.
        AvoidFireballRecord temp = new AvoidFireballRecord();

        // 선택한 버튼이 옳은 경우 양탄자 정답 위치 버튼으로 날라감
        if (index == correctNumber[stage])
        {
            isCorrect = true;

            temp.No = stage;
            temp.isCorrect = 1;
            // Truncated toward zero by the int cast.
            temp.elapsedTime = (int)(maxTimerTime - objTitleTimer_TitleBar.getCurrentTime());
            temp.selectNumber = index;
        }
        // 선택한 버튼이 잘못된 경우 양탄자 선택한 버튼 위치로 날라감
        else
        {
            isCorrect = false;

            temp.No = stage;
            temp.isCorrect = 0;
            temp.elapsedTime = (int)(maxTimerTime - objTitleTimer_TitleBar.getCurrentTime());
            temp.selectNumber = index;
        }
        // 틀린 경우, 맞은 경우 모두 recordList에 저장해줌
        if(stage > 0)
            recordList.recordResult.Add(temp);

        // Turns the 1-based correct answer into the 0-based index of the fireball that stays; for
        // example correctNumber[1] = 2 keeps objFireball[1]. The carpet flies to the chosen
        // button, not the correct one.
        avoidFireball = correctNumber[stage] - 1;
        float moveX = objButton[index - 1].GetComponent<Transform>().position.x;
        objFlyCarpet.GetComponent<Transform>().DOLocalMoveX(moveX, 1.0f).SetEase(Ease.OutQuart).SetAutoKill().OnComplete(() =>
        {
            // 성공 애니메이션 시작
            startSucessAnimation();
        });

        // On stage 0 this also tells the tutorial an answer was picked, which advances its step
        // counter.
        if(stage == 0)
        {
            DOTween.Play("AvoidButtonFadeOut");
            GameObject.Find("Tutorial").GetComponent<AvoidFireball_Tutorial>().CallbackBlank();
        }
        else
        {
            DOTween.Restart("AvoidButtonFadeOut");        
        }
    }

    // 정답 fireball을 제외한 나머지 fireball 사출
    public void startFirball()
    {
        audioSource.clip = audioClip[1];
        audioSource.Play();

        // Every fireball except avoidFireball drops to local y -6.2 over 0.8 s. While
        // avoidFireball is still the -1 set by createAvoidNumber, all four drop.
        for (int i = 0; i < 4; i++)
        {
            // 게임 패키지의 몇 번째 fireball 사라지는 번호인가에 따라 fireball 시작
            if (avoidFireball != i)
            {
                objFireball[i].GetComponent<Transform>().DOLocalMoveY(-6.2f, 0.8f).SetAutoKill();
            }
        }

        // 퀴즈 기호 페이드아웃
        if(stage == 0)
            DOTween.Play("AVoidFadeOut");
        else
            DOTween.Restart("AVoidFadeOut");     
    }

    public void nextStage()
    {
        // Returns each fireball to its recorded start position and reactivates any that the carpet
        // hid.
        for(int i = 0; i < 4; i++)
        {
            objFireball[i].GetComponent<AVoidFireballObj>().InitFireball();
            objFireball[i].SetActive(true);
        }

        // 타이머를 초기화하는 함수
        objTitleTimer_TitleBar.InitTimer();
        stage++;

        // AvoidFireball 게임 끝내는 것
        if(stage > maxStage - 1)
        {
            // Runs once stage reaches maxStage: the records are stored with SetPostJsonData, the
            // loading popup fades in, and no new stage is built.
            string json = JsonUtility.ToJson(recordList);
            Debug.Log(json);
            NetworkHttp.Instance.SetPostJsonData(json);
            DOTween.Play("LoadingPopup_FadeIn");

            return;
        }

        // AvoidFireball 튜토리얼 하고 다음 스테이지로 넘어가는 것
        if(stage > 1)
        {
            // A normal stage follows here. When stage has just reached 1, the tutorial has ended;
            // Tutorial_End_FadeIn plays instead and StartTutorialEnd_ReadyIn sets up the first
            // real stage.
            StartCoroutine(createAvoidNumber());
            StartCoroutine("startReadyIn");
        }
        // AvoidFireball 튜토리얼 끝나고 다음 스테이지로 넘어가는 것
        else
        {
            DOTween.Play("Tutorial_End_FadeIn");
        }
    }

    private IEnumerator startReadyIn()
    {
        // ReadyIn restarts one second after the stage is built.
        yield return new WaitForSeconds(1.0f);
        DOTween.Restart("ReadyIn");
    }

    /// <summary>
    /// Timeout path, guarded by the same isGameOver flag as answers. The carpet flies to the
    /// stage's 1-based timeOverNumber button and no fireballs launch here.
    /// </summary>
    public void timerOver()
    {
        if(isGameOver)
            return;

        isGameOver = true;

        SetButtonEnable(false);

        if (stage == 0)
        {
            DOTween.Play("AvoidButtonFadeOut");
            DOTween.Play("TimeOver");
        }
        else
        {
            DOTween.Restart("AvoidButtonFadeOut");
            DOTween.Restart("TimeOver");        
        }

        float moveX = objButton[timeOverNumber[stage] - 1].GetComponent<Transform>().position.x;
        objFlyCarpet.GetComponent<Transform>().DOLocalMoveX(moveX, 1.0f).SetEase(Ease.OutQuart).SetAutoKill();

        AvoidFireballRecord temp = new AvoidFireballRecord();

        temp.No = stage;
        temp.isCorrect = 0;
        temp.elapsedTime = (int)maxTimerTime;
        temp.selectNumber = 0;

        if(stage > 0)
            recordList.recordResult.Add(temp);

    }
    // 4개의 버튼 중 하나가 선택되었음을 전달하는 함수
    public void OnButtonClick(int index)
    {
        checkCorrectMoveCarpet(index); 
    }

    public void StartTutorialEnd_ReadyIn()
    {   
        // Package picks the stage range: 1 plays stages 1-8, 2 plays 3-10 and 3 plays 5-12, ending
        // when stage passes maxStage - 1. Any other package keeps the stage from nextStage and the
        // current maxStage.
        if(GameData.Instance.GetPackage() == 1)
        {
            stage  = 1;
            maxStage = 9;
        }
        else if(GameData.Instance.GetPackage() == 2)
        {
            stage = 3;
            maxStage = 11;
        }
        else if(GameData.Instance.GetPackage() == 3)
        {
            stage = 5;
            maxStage = 13;
        }

        StartCoroutine(createAvoidNumber());
        StartCoroutine("startReadyIn");        
    }

    void Update()
    { 
        // 테스트용
        if (GameData.Instance.isTest)
        {
            // Test-only keys: Escape quits, and A fades in the loading popup once.
            if (Input.GetKey("escape"))
                Application.Quit();

            // 게임 스킵 버튼
            else if (Input.GetKey("a") && isSkipGame)
            {
                isSkipGame = false;
                DOTween.Play("LoadingPopup_FadeIn");
            }
                
        }        
    }
}
