/*
 * Runs a carpet-piece puzzle over a series of stages. createPuzzle sets each stage's time limit
 * and base image and destroys boards no longer needed. Pieces call checkCorrect after each
 * placement, which ends the stage once every slot is filled, while timerOver ends it on timeout.
 * Both paths append a CarpetSewingRecord, and nextStage advances until maxStage, then serializes
 * every record to JSON for NetworkHttp. Slots and pieces are looked up by names built from the
 * stage and a 1-based index, and the stage 0 tutorial ends by jumping stage to the package's first
 * stage.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using UnityEngine;

public class CarpetSewing : MonoBehaviour
{
    public GameObject objTitleTimer;
    public GameObject objBaseImage;
    public GameObject[] objPuzzleBoard;
    public GameObject[] objCarpetPiece;
    /// <summary>
    /// Set while one piece is pressed or dragged so no other piece can be picked up at the same
    /// time; cleared on mouse release.
    /// </summary>
    public bool isMoveLock;
    /// <summary>
    /// Pieces ignore all input while false; EnablePuzzleMove sets it and the end of a stage clears
    /// it.
    /// </summary>
    public bool isEnable;
    bool isSkipGame = true;
    /// <summary>
    /// In the tutorial, pieces only rotate on release while this is false; when true they can be
    /// dragged into a slot.
    /// </summary>
    public bool isSetSlot = true;

    int stage;
    /// <summary>
    /// During stage 0 only the piece and slot with this number respond.
    /// </summary>
    public int tutorialSlotNumber;
    public AudioClip[] audioClip;
    AudioSource audioSource;

    private TitleTimeBar objTitleTimer_TitleBar;

    float maxTimerTime = 120;

    CarpetSewingRecordList recordList;

    int countCorrect;
    /// <summary>
    /// Slot and piece count per stage index, 0 through 8; the tutorial stage has 2.
    /// </summary>
    int[] numberPiece = new int[] { 2, 10, 10, 10, 18, 14, 14, 18, 18 };
    /// <summary>
    /// Exclusive upper stage bound, narrowed per package when the tutorial ends; static, so one
    /// value is shared by every instance.
    /// </summary>
    static int maxStage = 9; // 기본
   
    /// <summary>
    /// Lets only the first of checkCorrect and timerOver finish a stage.
    /// </summary>
    bool isGameOver;

    /// <summary>
    /// Reused buffer for object names, emptied by setting Length to 0 before each name is built.
    /// </summary>
    StringBuilder strSlotName;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();

        objTitleTimer_TitleBar = objTitleTimer.GetComponent<TitleTimeBar>();
        objTitleTimer_TitleBar.setTargetTimer(maxTimerTime);

        strSlotName = new StringBuilder();

        stage = 0;
        recordList = new CarpetSewingRecordList();
        recordList.recordResult = new List<CarpetSewingRecord>();

        StartCoroutine("createPuzzle");

    }

    void TestServerSend()
    {
        for (int i = 1; i < 4; i++)
        {
            CarpetSewingRecord record = new CarpetSewingRecord();
            record.No = i;
            record.isCorrect = Random.Range(0, 2);
            record.elapsedTime = Random.Range(20, 60);
            record.correctCount = Random.Range(6, 12);
            recordList.recordResult.Add(record);
        }

        string strJson = JsonUtility.ToJson(recordList);
        Debug.Log(strJson);

        NetworkHttp.Instance.SetPostJsonData(strJson);
        NetworkHttp.Instance.PostGameResult((int)Loading_SendData.MinigameType.CarpetSewing);
    }

    public int GetStage()
    {

        return stage;
    }

    public void EnablePuzzleMove()
    {
        isEnable = true;
        isMoveLock = false;
    }

    IEnumerator createPuzzle()
    {
        // Stages 0 to 3 get 120 seconds, stage 4 gets 150, and stages 5 and above get 180.
        if (stage >= 4)
        {
            maxTimerTime = 180;

            if (stage == 4)
            {
                maxTimerTime = 150;
            }
        }
        else
        {
            maxTimerTime = 120;
        }

        objTitleTimer_TitleBar.setTargetTimer(maxTimerTime);

        isGameOver = false;

        objBaseImage.GetComponent<CarpetSewing_BaseImage>().SetSprImage(stage);

        // The first real stage of each package clears every board outside its range: package 1 at
        // stage 1 destroys index 0 and indices 4 to 8 (maxStage is 4 by then), package 2 at stage
        // 4 destroys 0 to 3 and 7 to 8, package 3 at stage 6 destroys 0 to 5. Any other later
        // stage destroys only the board of the stage just finished.
        if ((GameData.Instance.GetPackage() == 1) && (stage == 1))
        {
            Destroy(objPuzzleBoard[0]);
            Destroy(objCarpetPiece[0]);

            for (int i = maxStage; i < 9; i++)
            {
                Destroy(objPuzzleBoard[i]);
                Destroy(objCarpetPiece[i]);
            }
        }
        else if ((GameData.Instance.GetPackage() == 2) && (stage == 4))
        {
            for (int i = 0; i < stage; i++)
            {
                Destroy(objPuzzleBoard[i]);
                Destroy(objCarpetPiece[i]);
            }

            for (int i = maxStage; i < 9; i++)
            {
                Destroy(objPuzzleBoard[i]);
                Destroy(objCarpetPiece[i]);
            }
        }
        else if ((GameData.Instance.GetPackage() == 3) && (stage == 6))
        {
            for (int i = 0; i < stage; i++)
            {
                Destroy(objPuzzleBoard[i]);
                Destroy(objCarpetPiece[i]);
            }
        }
        else if (stage > 0)
        {
            Destroy(objPuzzleBoard[stage - 1]);
            Destroy(objCarpetPiece[stage - 1]);
        }

        yield return null;
    }

    public void checkCorrect()
    {
        if (isGameOver == true)
        {
            return;
        }

        bool isCheckComplete = true;
        countCorrect = 0;

        // A slot counts as filled when its setPiece is non-zero; for stage 3 this walks
        // UI_carpetBack_03_01 through UI_carpetBack_03_10.
        for (int i = 0; i < numberPiece[stage]; i++)
        {
            strSlotName.Length = 0;
            strSlotName.AppendFormat("UI_carpetBack_{0:D2}_{1:D2}", stage, i + 1);

            GameObject obj = GameObject.Find(strSlotName.ToString());
            int value = obj.GetComponent<CarpetSewing_Slot>().setPiece;

            if (value == 0)
            {
                isCheckComplete = false;
            }
            else
            {
                countCorrect++;
            }
        }

        if (isCheckComplete)
        {
            Debug.Log("Correct");
            isGameOver = true;
            isEnable = false;

            objTitleTimer_TitleBar.StopTimer();

            // The tutorial stage leaves no record when cleared.
            if (stage > 0)
            {
                CarpetSewingRecord record = new CarpetSewingRecord();
                record.No = stage;
                record.isCorrect = 1;
                // Elapsed seconds are the limit minus getCurrentTime; with a 120-second limit and
                // 45 returned, 75 is stored.
                record.elapsedTime = (int)(maxTimerTime - objTitleTimer_TitleBar.getCurrentTime());
                record.correctCount = countCorrect;
                recordList.recordResult.Add(record);

                Debug.Log("### correct count in CLEAR = " + countCorrect);
            }

            // Restart after Play runs the tween from its start even if it played before.
            DOTween.Play("GoodFadeIn");
            DOTween.Restart("GoodFadeIn");
            return;
        }
    }

    public void FadeInPuzzle()
    {
        // Stage 0 keeps its base image hidden; later stages fade it in before the board slides in.
        if (stage > 0)
        {
            objBaseImage.GetComponent<CarpetSewing_BaseImage>().FadeIn();
        }

        StartCoroutine("startFadeInPuzzle");
    }

    IEnumerator startFadeInPuzzle()
    {
        yield return new WaitForSeconds(1.0f);

        // Puts the stage's piece container at local x 0 instantly before the board tween starts.
        objCarpetPiece[stage].transform.DOLocalMoveX(0, 0);
        DOTween.Play("BoardMoveIn_" + stage);

        for (int i = 0; i < numberPiece[stage]; i++)
        {
            strSlotName.Length = 0;
            strSlotName.AppendFormat("UI_carpetBack_{0:D2}_{1:D2}", stage, i + 1);

            GameObject slot = GameObject.Find(strSlotName.ToString());
            // Tutorial slots stay hidden; only pieces fade in at stage 0.
            if (slot && stage > 0)
            {
                slot.GetComponent<CarpetSewing_Slot>().FadeIn();
            }

            strSlotName.Length = 0;
            strSlotName.AppendFormat("puzzle_{0:D2}_{1:D2}", stage, i + 1);

            GameObject piece = GameObject.Find(strSlotName.ToString());
            if (piece)
            {
                piece.GetComponent<CarpetSewing_Piece>().FadeIn();
            }
        }
    }

    public void FadeOutPuzzle()
    {
        for (int i = 0; i < numberPiece[stage]; i++)
        {
            strSlotName.Length = 0;
            strSlotName.AppendFormat("UI_carpetBack_{0:D2}_{1:D2}", stage, i + 1);

            GameObject slot = GameObject.Find(strSlotName.ToString());
            if (slot)
            {
                slot.GetComponent<CarpetSewing_Slot>().FadeOut();
            }

            strSlotName.Length = 0;
            strSlotName.AppendFormat("puzzle_{0:D2}_{1:D2}", stage, i + 1);

            GameObject piece = GameObject.Find(strSlotName.ToString());
            if (piece)
            {
                piece.GetComponent<CarpetSewing_Piece>().FadeOut();
            }

            objBaseImage.GetComponent<CarpetSewing_BaseImage>().FadeOut();
        }

        // Later stages advance after 1.2 seconds. Ending the tutorial instead sets stage and
        // maxStage for the package and then decrements stage, so the next nextStage call lands on
        // the first stage: package 2 gives 4 minus 1, which nextStage raises back to 4, and stages
        // 4 to 6 are played.
        if (stage > 0)
        {
            StartCoroutine("startNextStage");
        }
        else
        {
            GameObject.Find("Tutorial").GetComponent<CarpetSewing_Tutorial>().CallbackBlank();

            if (GameData.Instance.GetPackage() == 1)
            {
                stage = 1;
                maxStage = 4;
            }
            else if (GameData.Instance.GetPackage() == 2)
            {
                stage = 4;
                maxStage = 7;
            }
            else if (GameData.Instance.GetPackage() == 3)
            {
                stage = 6;
                maxStage = 9;
            }

            stage--;
        }
    }

    IEnumerator startNextStage()
    {
        yield return new WaitForSeconds(1.2f);

        nextStage();
    }

    public void timerOver()
    {
        if (isGameOver)
        {
            return;
        }
        else
        {
            isGameOver = true;
        }

        objTitleTimer_TitleBar.StopTimer();
        isEnable = false;


        // Unlike a clear, a timeout is recorded even at stage 0; countCorrect is whatever the last
        // checkCorrect found, or 0 if no piece was placed since nextStage reset it.
        CarpetSewingRecord record = new CarpetSewingRecord();
        record.No = stage;
        record.isCorrect = 0;
        record.elapsedTime = (int)maxTimerTime;
        record.correctCount = countCorrect;
        recordList.recordResult.Add(record);


        DOTween.Play("TimeOver");
        DOTween.Restart("TimeOver");


        Debug.Log("### correct count in TIMEOVER = " + countCorrect);
    }

    public void nextStage()
    {
        countCorrect = 0;

        stage++;
        // With package 1 (maxStage 4), stages 1 to 3 are played and reaching 4 ends the game: the
        // records go to NetworkHttp and the loading popup is shown instead of building a board.
        if (stage > maxStage - 1)
        {
            // 정보 갖고, 통신하고, 다음 컬쳐코드 로딩

            string strJson = JsonUtility.ToJson(recordList);
            Debug.Log(strJson);

            NetworkHttp.Instance.SetPostJsonData(strJson);
            DOTween.Play("LoadingPopup_FadeIn");

            return;
        }

        // The timer reset and board creation happen at once, while the ReadyIn tween waits 1.2
        // seconds.
        StartCoroutine("startReadyIn");

        objTitleTimer_TitleBar.InitTimer();
        StartCoroutine("createPuzzle");
    }

    IEnumerator startReadyIn()
    {
        yield return new WaitForSeconds(1.2f);

        DOTween.Restart("ReadyIn");
    }

    public void playSound(int type)
    {
        // type indexes audioClip; pieces pass 0 on pick-up and 1 on a correct placement.
        audioSource.clip = audioClip[type];
        audioSource.Play();
    }

    void Update()
    {
        // Test keys: Escape quits, and A shows the loading popup once, guarded by isSkipGame.
        if (GameData.Instance.isTest)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                // 게임 종료
                Application.Quit();
            }
            else if (Input.GetKey(KeyCode.A))
            {
                if (isSkipGame)
                {
                    isSkipGame = false;
                    DOTween.Play("LoadingPopup_FadeIn");
                }
            }
        }
    }
}
