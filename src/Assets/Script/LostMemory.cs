/*
 * Runs the LostMemory puzzle game. Each round shows cartoon pieces that the player drags into
 * numbered slots; a round is correct when slot N holds piece N. Start resets the timer and stage
 * and launches createQuestion. createQuestion enables the slot/piece group for the current stage
 * band, places the pieces, and clears the slots. MovePiece calls CheckFullSlot after each drop,
 * which enables the confirm button. checkCorrect scores the round and records it, then
 * StartNextStage calls nextStage, which either builds the next question or hands the JSON results
 * to NetworkHttp after the last stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Text;

public class LostMemory : MonoBehaviour
{
    public GameObject objTitleTimer;
    public GameObject objButton;
    public GameObject[] objCartoonT;
    public GameObject[] objSlotT;
    /// <summary>
    /// Cached in Start and used for the round timer: set target, stop, reset, and read the
    /// remaining time.
    /// </summary>
    private TitleTimeBar objTitleTimer_TitleBar;

    /// <summary>
    /// Round index, where 0 is the tutorial round. createQuestion subtracts the band start to get
    /// the row in the position tables.
    /// </summary>
    private int stage;
    /// <summary>
    /// Only read by MovePiece while stage is 0. LostMemory_Tutorial sets it to the one piece that
    /// may be dragged, and 0 locks every numbered piece.
    /// </summary>
    public int tutorialPieceNumber;
    public int tutorialSlotNumber;
    /// <summary>
    /// Collects one record per scored round after the tutorial. nextStage serializes it with
    /// JsonUtility.
    /// </summary>
    private LostMemoryRecordList recordList;
    /// <summary>
    /// MovePiece.Update ignores all input while this is false.
    /// </summary>
    public bool isEnable = false;
    /// <summary>
    /// Lets the test-mode skip key fire only once.
    /// </summary>
    private bool isSkipGame = true;
    /// <summary>
    /// Exclusive upper bound on stage: 10 plays stages 0 to 9. TutorialCreateQuestion can change it
    /// per package.
    /// </summary>
    private int maxStage = 10;
    /// <summary>
    /// In the tutorial, true means the current step waits for a piece to be placed in a slot, and
    /// false means it waits for a piece to be taken out.
    /// </summary>
    public bool isSetSlot = true;

    //타이머시간 조율
    private float maxTimerTime = 120f;
    //문제 위치, 슬롯 갯수만큼 좌표를 읽어오도록 설정
    // 3차원 배열: 문제별 슬롯 그림 위치
    private float[,,] positionT1 = { { { -2.802f, 1.237f }, { 0.122f, 1.237f }, { -2.802f, -0.391f }, { 0.122f, -0.391f } }, { { -0.716f, 0.670f }, { -2.909f, 1.443f }, { -3.458f, -0.305f }, { 1.328f, 0.099f } }
      , { { -1.703f, 1.332f }, { -3.579f, -0.128f } ,{ 1.067f, 1.189f } , { -0.87f, -0.39f } }
      , { { -0.01f, 1.45f}, { -2.63f, 1.29f}, { 0.85f, -0.46f}, { -2.98f, -0.4f} }
      , { { -1.86f, 1.25f}, { -3.35f, -0.42f}, { 0.62f, -0.46f}, { 0.95f, 1.28f}}};
    // 문제, 조각 Stage
    private float[,,] positionT2 = {{{1.3f, -0.48f},{1.19f, 1.28f},{-1.65f, -0.38f}, {-3.69f, -0.14f}, {-0.85f, 1.06f}, {-3.47f, 1.41f}}
                , { { -0.33f, 1.32f}, { 1.54f, 0.78f}, { -1.72f, -0.41f }, { -2.42f, 1.44f }, { 0.27f, -0.43f }, { -3.72f, 0.04f } }
                , { { -2.29f, -0.46f}, { -3.82f, 0.63f }, { -1.28f, 1.49f }, { -0.59f, 0f }, { 0.963f, 1.223f}, { 1.15f, -0.61f}}};
    /// <summary>
    /// Each table row is indexed by stage minus its band start, and each column by slot. positionT1
    /// has 5 rows of 4 slots (stages 0–4), positionT2 has 3 rows of 6 (stages 5–7), and positionT3
    /// has 2 rows of 8 (stages 8–9). For example, stage 9 uses positionT3 row 1.
    /// </summary>
    private float[,,] positionT3 = { {{0.355f, 1.393f}, { -4.1f, 0.667f },{ -2.742f, 1.546f},{ 1.713f, 0.402f },{ -3.169f, -0.657f },{ -1.24f, 0.984f },{ 0.484f, -0.647f },{ -1.368f, -0.511f }}
        , { { 1.49f, -0.579f }, { -3.767f, -0.622f }, { -2.588f, 0.555f }, { -1.446f, 1.657f }, { 1.082f, 1.443f }, { -1.343f, -0.655f }, { -0.079f, 0.344f }, { -4.185f, 1.273f } } };
    /// <summary>
    /// Selects the position table and the "Cartoon_T{gameType}_n" and "Slot_T{gameType}_n" object
    /// names. It must match each piece's slotType for MovePiece lookups to agree.
    /// </summary>
    private int gameType = 1;
    //단계에 따른 분류: 4칸(stage 0~4), 6칸(stage 5~7), 8칸(stage 8~)
    private int stageT1 = 5;
    /// <summary>
    /// Stages from stageT1 (5) use type 2; stages from stageT2 (8) use type 3.
    /// </summary>
    private int stageT2 = 8;
    /// <summary>
    /// Number of slots and pieces in the current type. Every loop over slot names runs from 1 to
    /// maxSlot.
    /// </summary>
    private int maxSlot = 4;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        objTitleTimer_TitleBar = objTitleTimer.GetComponent<TitleTimeBar>();
        // maxTimerTime is also used in checkCorrect to turn the remaining time into elapsed
        // seconds.
        objTitleTimer_TitleBar.setTargetTimer(maxTimerTime);


        stage = 0;
        recordList = new LostMemoryRecordList();
        // The list must exist before checkCorrect or TestServerSend add to it.
        recordList.recordResult = new List<LostMemoryRecord>();

        StartCoroutine("createQuestion");
    }

    /// <summary>
    /// Fills the record list with five records of random values (No 1–5, elapsedTime 20–59,
    /// correctCount 2–7, isCorrect 0 or 1) and posts them as a LostMemory result.
    /// </summary>
    void TestServerSend()
    {
        for (int i = 1; i < 6; i++)
        {
            LostMemoryRecord record = new LostMemoryRecord();
            record.No = i;
            record.elapsedTime = Random.Range(20, 60);
            record.correctCount = Random.Range(2, 8);
            record.isCorrect = Random.Range(0, 2);
            recordList.recordResult.Add(record);
        }

        string jsonString = JsonUtility.ToJson(recordList);
        Debug.Log(jsonString);
        NetworkHttp.Instance.SetPostJsonData(jsonString);
        NetworkHttp.Instance.PostGameResult((int)Loading_SendData.MinigameType.LostMemory);
    }

    public int GetStage()
    {
        return stage;
    }

    /// <summary>
    /// Builds the current stage's question. It shows only the matching slot/piece group, sets
    /// maxSlot and gameType, and after a short wait moves each piece to its stage position with the
    /// stage sprite and empties every slot.
    /// </summary>
    IEnumerator createQuestion()
    {
        //해당 stage의 슬롯/퍼즐 Object On, Off 처리.
        for (int iLoop = 0; iLoop < 3; iLoop++)
        {
            // Group 0 is hidden only once stage reaches the type-2 band; groups 1 and 2 are always
            // hidden first, and the chosen group is then re-enabled below.
            if (iLoop == 0)
            {
                if (stage >= stageT1)
                {
                    objCartoonT[iLoop].SetActive(false);
                    objSlotT[iLoop].SetActive(false);
                }
            }
            else
            {
                objCartoonT[iLoop].SetActive(false);
                objSlotT[iLoop].SetActive(false);
            }
        }

        //단계에 따라 On할 슬롯/퍼즐
        if (stage < stageT1)
        {
            // Level 1 gives 4 slots, 2 gives 6, and 3 gives 8.
            SetMaxSlot(1);
            objCartoonT[0].SetActive(true);
            objSlotT[0].SetActive(true);
            gameType = 1;
        }
        else if (stage < stageT2)
        {
            SetMaxSlot(2);
            objCartoonT[1].SetActive(true);
            objSlotT[1].SetActive(true);
            gameType = 2;
        }
        else
        {
            SetMaxSlot(3);
            objCartoonT[2].SetActive(true);
            objSlotT[2].SetActive(true);
            gameType = 3;
        }



        // SetCartoonStage only applies once a piece's SpriteRenderer has been cached in its Start,
        // so freshly activated pieces are given time to run Start before they are placed.
        yield return new WaitForSeconds(0.25f);

        //퍼즐 조각, 퍼즐 조각이 놓일 슬롯 이미지 지정
        StringBuilder strCartoonName = new StringBuilder();
        StringBuilder strSlotName = new StringBuilder();
        for (int i = 0; i < maxSlot; i++)
        {
            // Setting Length to 0 reuses the builder for each name.
            strCartoonName.Length = 0;
            strCartoonName.AppendFormat("Cartoon_T{0}_{1}", gameType, i + 1);

            strSlotName.Length = 0;
            strSlotName.AppendFormat("Slot_T{0}_{1}", gameType, i + 1);

            // stageT becomes the row within the band. For example, stage 6 with gameType 2 gives
            // row 6 − 5 = 1, which is also the sprite index passed to SetCartoonStage.
            int stageT = stage;
            float x = 0;
            float y = 0;
            if (gameType == 1)
            {
                x = positionT1[stageT, i, 0];
                y = positionT1[stageT, i, 1];
            }
            else if (gameType == 2)
            {
                stageT = stage - stageT1;
                x = positionT2[stageT, i, 0];
                y = positionT2[stageT, i, 1];
            }
            else if (gameType == 3)
            {
                stageT = stage - stageT2;
                x = positionT3[stageT, i, 0];
                y = positionT3[stageT, i, 1];
            }

            // GameObject.Find only returns active objects, so this relies on the group having been
            // enabled above.
            GameObject piece = GameObject.Find(strCartoonName.ToString());
            // InitSlot sends the piece back to its previous home first; SetCartoonStage then sets
            // the new home position.
            piece.GetComponent<MovePiece>().InitSlot();
            piece.GetComponent<MovePiece>().SetCartoonStage(stageT, x, y);

            GameObject slot = GameObject.Find(strSlotName.ToString());
            // The slot's occupancy is cleared here because InitSlot does not touch it.
            slot.GetComponent<SlotPiece>().setPiece = 0;
        }

        yield return null;
    }
    //게임 액션 활성화
    public void StartStage()
    {
        isEnable = true;
    }

    /// <summary>
    /// Example: tLevel 3 gives 4 + 2·2 = 8 slots.
    /// </summary>
    private void SetMaxSlot(int tLevel)
    {
        maxSlot = 4 + (tLevel - 1) * 2;
    }

    /// <summary>
    /// Scores the round when confirm is pressed. It locks the button, stops the timer, counts
    /// matching slots, records the result for non-tutorial stages, fades out, and moves on after a
    /// delay.
    /// </summary>
    public void checkCorrect()
    {
        bool isCheckCorrect = true;
        // The button stays locked until CheckFullSlot finds every slot filled again.
        objButton.GetComponent<UnityEngine.CanvasGroup>().interactable = false;
        objButton.GetComponent<UnityEngine.CanvasGroup>().alpha = 0.2f;
        objTitleTimer_TitleBar.StopTimer();

        int correctCount = 0;//몇개나 맞추었는지 체크
        StringBuilder strSlotName = new StringBuilder();
        //슬롯번호와 놓인 퍼즐 조각 번호가 같으면 정답
        for (int i = 0; i < maxSlot; i++)
        {
            strSlotName.Length = 0;
            strSlotName.AppendFormat("Slot_T{0}_{1}", gameType, i + 1);
            // A slot is correct only when its 1-based number equals the piece number stored in it;
            // an empty slot (0) never matches.
            if ((i + 1) != GameObject.Find(strSlotName.ToString()).GetComponent<SlotPiece>().setPiece)
            {
                if (isCheckCorrect)
                {
                    isCheckCorrect = false;
                }
            }
            else
            {
                correctCount++;
            }           
        }

        LostMemoryRecord record = new LostMemoryRecord();
        record.No = stage;
        // Example: if getCurrentTime returns 85.4 against a 120 s target, elapsedTime is (int)34.6
        // = 34.
        record.elapsedTime = (int)(maxTimerTime - objTitleTimer_TitleBar.getCurrentTime());
        record.correctCount = correctCount;
        if (isCheckCorrect)
        {
            Debug.Log("Correct");
            record.isCorrect = 1;
        }
        else
        {
            Debug.Log("Discorrect");
            record.isCorrect = 0;
        }
        // Stage 0 is the tutorial round and is never recorded.
        if (stage > 0)
        {
            recordList.recordResult.Add(record);
        }

        DOTween.Play("LostMemoryFadeOut");
        // Restart replays the fade even if it already ran in an earlier round.
        DOTween.Restart("LostMemoryFadeOut", true);

        StartCoroutine("StartNextStage");
    }

    /// <summary>
    /// Enables the confirm button only when every slot holds some piece; the first empty slot stops
    /// the scan and dims the button.
    /// </summary>
    public void CheckFullSlot()
    {
        bool isCheckSlot = true;

        StringBuilder strSlotName = new StringBuilder();

        for (int i = 0; i < maxSlot; i++)
        {
            strSlotName.Length = 0;
            strSlotName.AppendFormat("Slot_T{0}_{1}", gameType, i + 1);

            GameObject slot = GameObject.Find(strSlotName.ToString());

            if (slot.GetComponent<SlotPiece>().setPiece == 0)
            {
                isCheckSlot = false;
                break;
            }
        }

        if (isCheckSlot)
        {
            objButton.GetComponent<UnityEngine.CanvasGroup>().alpha = 1f;
            objButton.GetComponent<UnityEngine.CanvasGroup>().interactable = true;
            Debug.Log("CheckFullSlot");
        }
        else
        {
            objButton.GetComponent<UnityEngine.CanvasGroup>().alpha = 0.2f;
            objButton.GetComponent<UnityEngine.CanvasGroup>().interactable = false;
        }
    }


    /// <summary>
    /// Waits for the fade-out to show before the stage advances.
    /// </summary>
    IEnumerator StartNextStage()
    {
        yield return new WaitForSeconds(0.6f);
        nextStage();
    }

    /// <summary>
    /// Runs when time runs out. It locks input and the button and plays the TimeOver tween; it does
    /// not advance the stage itself.
    /// </summary>
    public void timerOver()
    {
        objButton.GetComponent<UnityEngine.CanvasGroup>().alpha = 0.2f;
        objButton.GetComponent<UnityEngine.CanvasGroup>().interactable = false;
        isEnable = false;
        objTitleTimer_TitleBar.StopTimer();

        DOTween.Play("TimeOver");
        DOTween.Restart("TimeOver", true);
    }

    /// <summary>
    /// Advances to the next stage. Past maxStage − 1 it stores the JSON results in NetworkHttp and
    /// shows the loading popup. Otherwise it builds the next question after a delay, or tells the
    /// tutorial that its scored round finished.
    /// </summary>
    public void nextStage()
    {
        stage++;
        // Example: with maxStage 6, stage becomes 6 after round 5 and the results are handed off.
        if (stage > maxStage - 1)
        {
            string jsonString = JsonUtility.ToJson(recordList);
            Debug.Log(jsonString);
            NetworkHttp.Instance.SetPostJsonData(jsonString);

            DOTween.Play("LoadingPopup_FadeIn");
            return;
        }
        if (stage > 1)
        {
            StartCoroutine("startReadyIn");
        }
        else
        {
            // Reached when stage becomes 1, right after the tutorial round. The tutorial's
            // CallbackBlank then runs its next step.
            GameObject.Find("Tutorial").GetComponent<LostMemory_Tutorial>().CallbackBlank();
        }
        // The timer is reset on every non-final advance, including the tutorial hand-off.
        objTitleTimer_TitleBar.InitTimer();
    }

    /// <summary>
    /// Rebuilds the question and replays the ReadyIn tween after a pause.
    /// </summary>
    IEnumerator startReadyIn()
    {
        yield return new WaitForSeconds(1.2f);
        StartCoroutine("createQuestion");

        DOTween.Restart("ReadyIn", true);
    }

    /// <summary>
    /// Sets the starting stage and limit for the package. Package 1 plays stages 1–5, package 2
    /// plays 3–7, and package 3 plays 5–9; other values leave stage and maxStage unchanged.
    /// </summary>
    public void TutorialCreateQuestion()
    {
        if (GameData.Instance.GetPackage() == 1)
        {
            stage = 1;
            maxStage = 6;
        } else if (GameData.Instance.GetPackage() == 2)
        {
            stage = 3;
            maxStage = 8;
        }
        else if (GameData.Instance.GetPackage() == 3)
        {
            stage = 5;
            maxStage = 10;
        }
        StartCoroutine("createQuestion");
        DOTween.Restart("ReadyIn", true);
    }

    public AudioClip[] audioClip;
    private AudioSource audioSource;

    /// <summary>
    /// Indices at or beyond the clip array length are ignored.
    /// </summary>
    public void PlayAudio(int indexClip)
    {
        if (indexClip >= audioClip.Length) return;

        audioSource.clip = audioClip[indexClip];
        audioSource.Play();
    }

    // Update is called once per frame
    void Update()
    {
        // Debug keys only work in test mode: escape quits, and "a" jumps once to the loading
        // popup.
        if (GameData.Instance.isTest)
        {
            //ESC 누르면 프로그램 종료
            if (Input.GetKey("escape"))
            {
                Application.Quit();
            }
            else if (Input.GetKey("a") && isSkipGame)   // test용 게임 넘기기
            {
                isSkipGame = false;
                DOTween.Play("LoadingPopup_FadeIn");
            }
        }
    }
}
