/*
 * Runs the FindAli mini-game: a tutorial at stage 0 followed by stages 1 to 6. createPuzzle shows
 * each stage, and checkCorrect or timerOver ends it once. Touch handling in FindAli_Correct reads
 * isEnable and getStage and reports hits and misses through checkCorrect and start_OX_Ani, while
 * countTry counts the tries for the current stage. Each finished stage above 0 adds a
 * FindAliRecord to recordList. nextStage either builds the next stage or, after stage 6,
 * serializes the list to JSON and hands it to NetworkHttp before fading in the loading popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class FindAliRecord {
    public int No;  //번호( 1~7 )
    public int isCorrect;   //성공/실패여부( 1: 성공, 0: 실패)
    public int elapsedTime; //소요시간 ( 초단위 ) (10초면 10이 기록)
    public int tryCount;    //시도횟수
}

[System.Serializable]
public class FindAliRecordList {
    public List<FindAliRecord> recordResult;
}

public class FindAli : MonoBehaviour {
    public GameObject objTitleTimer;
    public GameObject[] objStageObjects;
    public GameObject[] objQuestions;
    public GameObject[] objOX;

    public bool isEnable = false;
    private int stage;

    private TitleTimeBar objTitleTimer_TitleBar;

    /// <summary>
    /// nextStage ends the game once stage passes maxStage - 1, so with 7 the last stage played is
    /// 6.
    /// </summary>
    private static int maxStage = 7;           //2020-01-29 [개발] 추가
    private FindAliRecordList recordList;

    private int countTry;
    /// <summary>
    /// Set when a stage ends by a correct find or by the timer, so a second report for the same
    /// stage is ignored. createPuzzle clears it.
    /// </summary>
    private bool isGameOver;

    private bool isSkipGame = true;     //2020-01-21
    /// <summary>
    /// Full timer length in seconds, used to turn the timer's current value into elapsed seconds.
    /// It matches the 60 passed to setTargetTimer.
    /// </summary>
    private float maxTimerTime = 60;    //2020-01-29 [개발] 추가

    void Start() {
        objTitleTimer_TitleBar = objTitleTimer.GetComponent<TitleTimeBar>();
        objTitleTimer_TitleBar.setTargetTimer(60.0f);
        isEnable = true;
        stage = 0;

        recordList = new FindAliRecordList();
        recordList.recordResult = new List<FindAliRecord>();

        StartCoroutine("createPuzzle");
    }

    //테스트 코드 : 서버에 임시 데이터 보내기
    private void TestServerSend() {
        // Builds six random records numbered 1 to 6 and posts them as a game result.
        for (int i = 1; i < 7; i++) {
            FindAliRecord record = new FindAliRecord();
            record.No = i;
            record.isCorrect = Random.Range(0, 2);
            record.elapsedTime = Random.Range(20, 60);
            record.tryCount = Random.Range(1, 6);
            recordList.recordResult.Add(record);
        }

        string val = JsonUtility.ToJson(recordList);
        Debug.Log(val);
        NetworkHttp.Instance.SetPostJsonData(val);
        NetworkHttp.Instance.PostGameResult((int)Loading_SendData.MinigameType.FindAli);
    }

    public int getStage() {
        return stage;
    }

    public void EnablePuzzleMove() {
        isEnable = true;
    }

    IEnumerator createPuzzle() {
        // Each new stage resets the try count and the game-over guard before the matching objects
        // are shown.
        countTry = 0;
        isGameOver = false;
        int i;

        //stage 값에 따라 문제 조각 이미지를 바꿔넣어준다.
        //나 제외 배경 6개
        for (i = 0; i < objQuestions.Length; i++) {
            objQuestions[i].SetActive(false);
        }

        //다른 애들 숨기고
        for (i = 0; i < objStageObjects.Length; i++) {
            objStageObjects[i].SetActive(false);
        }

        //튜토리얼
        if (stage == 0) {
            objQuestions[0].SetActive(true);
            objStageObjects[0].SetActive(true);
        }

        else if (stage < 5) {
            // Stages 1 to 4 share one question object whose sprite is picked by stage - 1, so
            // stage 3 shows sprite index 2.
            objQuestions[1].SetActive(true);
            objQuestions[1].GetComponent<FindAli_Question14>().SetSprImage(stage-1);
            objStageObjects[1].SetActive(true);
        }
        else {
            // Stages 5 and 6 each have their own question object but share the third stage object.
            if (stage == 5)
                objQuestions[2].SetActive(true);
            else if (stage == 6)
                objQuestions[3].SetActive(true);

            objStageObjects[2].SetActive(true);
        }

        //튜토리얼이 아닌 경우
        if (stage > 0) {
            //튜토리얼 제거 
            DOTween.Play("FindAli_Question_FadeOut");
            // Calling Restart after Play makes the fade run from its start, even if it already
            // completed in an earlier stage.
            DOTween.Restart("FindAli_Question_FadeOut");
            StartCoroutine("startReadyIn");
        }
        

        yield return null;
    }

    IEnumerator startReadyIn() {
        yield return new WaitForSeconds(1.0f);
        DOTween.Play("ReadyIn");
        DOTween.Restart("ReadyIn");
    }

    public void checkCorrect() {
        if (isGameOver == true)
            return;

        isGameOver = true;
        isEnable = false;
        objTitleTimer_TitleBar.StopTimer();

        // Only stages above 0 are recorded. At stage 0 the success is passed instead to the
        // tutorial object found by name.
        if (stage > 0) {
            // The successful touch counts as a try, so a find after two misses records a tryCount
            // of 3.
            countTry++;

            FindAliRecord rec = new FindAliRecord();
            rec.No = stage;
            rec.isCorrect = 1;
            // Elapsed seconds are maxTimerTime minus the timer's current value, truncated: a
            // current value of 42.7 gives 17.
            rec.elapsedTime = (int)(maxTimerTime - objTitleTimer_TitleBar.getCurrentTime());
            rec.tryCount = countTry;

            recordList.recordResult.Add(rec);

            StartCoroutine("correctBlackboard_FadeIn");
        } else {
            //튜토리얼 단계에서만 성공했다면
            GameObject.Find("Tutorial").GetComponent<FindAli_Tutorial>().CallbackBlank();
        }
    }

    IEnumerator correctBlackboard_FadeIn() {
        yield return new WaitForSeconds(1.5f);
        DOTween.Play("Blackboard_FadeIn");
        DOTween.Restart("Blackboard_FadeIn"); 
    }

    public void timerOver() {
        if (isGameOver == true)
            return;

        isGameOver = true;
        isEnable = false;
        objTitleTimer_TitleBar.StopTimer();

        // A timeout records a failure with the full timer length and the misses counted so far.
        FindAliRecord rec = new FindAliRecord();
        rec.No = stage;
        rec.isCorrect = 0;
        rec.elapsedTime = (int)(maxTimerTime);
        rec.tryCount = countTry;

        recordList.recordResult.Add(rec);

        DOTween.Play("TimeOver");
        DOTween.Restart("TimeOver");
    }

    //다음 스테이지로 이동
    public void nextStage() {
        if(stage == 0) {
            DOTween.Play("Tutorial_End_FadeOut");
            DOTween.Restart("Tutorial_End_FadeOut");
        }

        stage++;

        //게임 끝
        if (stage > maxStage-1) {       //2020-01-29 [개발] 6번째 총 문제수를 변수로 수정
            //서버에 결과값 전송 후 화면 표시
            string val = JsonUtility.ToJson(recordList);

            Debug.Log(val);
            NetworkHttp.Instance.SetPostJsonData(val);

            //서버 전송은 로딩 팝업에서!!! 전송 성공하면 Result Popup 열기 
            DOTween.Play("LoadingPopup_FadeIn");

        } else {
            // The timer is reset before the next stage is built.
            objTitleTimer_TitleBar.InitTimer();
            StartCoroutine("createPuzzle");
        }
    }

    public void start_OX_Ani(bool isCorrect, Vector3 pos) {
        isEnable = false;

        // A hit does not add to countTry because checkCorrect already counted it; a miss adds to
        // it below. In both cases isEnable stays false until it is set again, for example by
        // EnablePuzzleMove.
        if (isCorrect == true) {
            objOX[0].transform.position = pos;
            DOTween.Play("FindAli_O_FadeIn");
            DOTween.Restart("FindAli_O_FadeIn");
        } else {
            countTry++;
            objOX[1].transform.position = pos;
            DOTween.Play("FindAli_X_FadeIn");
            DOTween.Restart("FindAli_X_FadeIn");
        }
    }

    void Update() {
        if (GameData.Instance.isTest) {     //2020-01-21 테스트 코드 추가
            if (Input.GetKey("escape")) {   //esc키 눌러서 죵료하기
                Application.Quit();
            }
            else if (Input.GetKey("a")) {   //로딩 팝업 이동하기
                // GetKey is true on every frame the key is held, so isSkipGame lets the popup fade
                // start only once.
                if (isSkipGame == true) {
                    isSkipGame = false;
                    DOTween.Play("LoadingPopup_FadeIn");
                }
            }
        }
    }
}
