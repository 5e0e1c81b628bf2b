/*
 * Runs a seventeen-stage choice game and collects its answers as JSON for the network layer.
 * Stages 0 to 15 show two image buttons and store 0 or 1 per stage, while stage 16 shows six
 * numbered buttons and takes two picks in order. Each stage is timed by TitleTimeBar, and
 * timerOver and PopupClose toggle the live buttons around a popup. After the second pick,
 * EndQuestions turns the answers into sixteen records, and nextStage, once the stage passes 16,
 * serializes recordList into NetworkHttp.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using DG.Tweening;

[System.Serializable]
public class WhoAmIRecord
{
    public int No;                  // 레코드 번호
    public int selectNumber = 0;    // 한단계에서 보기가 주어진 객관식 문제의 경우 선택한 번호, 그렇지않으면 0, 
    // 갖고싶은 직업을 선택하는 경우 번호 여러개면 '.' 으로 구분(ex:"3.4") , 마지막 단계에서는 갖고 싶은 직업이 두개로 ".'을 사용하여 7.8 식으로 구성된 경우 7을 선택하고 마지막까지 했을시 저장되는 값은 7.8
    public string selectNumbers = string.Empty;
}

/// <summary>
/// JsonUtility serializes objects rather than bare lists, so this wrapper makes ToJson produce an
/// object holding a recordResult array.
/// </summary>
[System.Serializable]
public class WhoAmIRecordList
{
    public List<WhoAmIRecord> recordResult;
}

public class WhoAmI : MonoBehaviour {
    public GameObject objTitleTimer;
    public GameObject objTopUIExplanText;               // 문제 설명 Text
    public GameObject[] objButton_T1, objWhoSlot_T1;    // T1(왼쪽 버튼 0, 오른쪽 버튼 1)
    public GameObject[] objButton_T2, objT2Number;      // T2
    public GameObject objButton_T1_Check;               // T1 체크 오브젝트

    /// <summary>
    /// Stages 0 to 15 are the two-choice questions and stage maxStage - 1, which is 16, is the
    /// six-choice question, so every check against maxStage - 1 picks which button set is live.
    /// </summary>
    private static int maxStage = 17;  // 최대 스테이지 갯수
    private int stage;          // 현재 스테이지 번호

    private TitleTimeBar objTitleTimer_TitleBar;    // 상단 타이머 바
    private int indexT2;
    private WhoAmIRecordList recordList;

    private bool isSkipGame = true;
    
    /// <summary>
    /// recordSelect_T1 holds the 0 or 1 answer per two-choice stage, indexed by stage;
    /// recordSelect_T2 holds the two 1-based button numbers picked at the last stage.
    /// </summary>
    private int[] recordSelect_T1 = new int[16], recordSelect_T2 = new int[2];

    // Use this for initialization
    void Start()
    {
        objTitleTimer_TitleBar = objTitleTimer.GetComponent<TitleTimeBar>();
        // Only the 30-second duration is stored here; counting begins when SetEnableT1Button or
        // SetEnableT2Button calls StartTimer.
        objTitleTimer_TitleBar.setTargetTimer(30);
        stage = 0;  // 0, 15, 16

        recordList = new WhoAmIRecordList();
        recordList.recordResult = new List<WhoAmIRecord>();
    }

    void TestServerSend() {
        for (int i = 0; i < 16; i++)
        {
            WhoAmIRecord record = new WhoAmIRecord();
            record.No = i + 1;

            if(i == 15) {
                record.selectNumbers = "2.5";
            }
            else {
                record.selectNumber = Random.Range(0, 2);   // 0 ~ 1 사이의 배열번호
            }

            recordList.recordResult.Add(record);
        }

        string strJsonData = JsonUtility.ToJson(recordList);

        Debug.Log(strJsonData);
        NetworkHttp.Instance.SetPostJsonData(strJsonData);        
        
        NetworkHttp.Instance.PostGameResult((int)Loading_SendData.MinigameType.WhoAmI);   // send
    }
    void Update()
    {
        // Test
        if (GameData.Instance.isTest)
        {
            if (Input.GetKey("escape"))
            {
                Application.Quit();
            }
            else if (Input.GetKey("a"))
            {
                if(isSkipGame) {
                    isSkipGame = false;
                    DOTween.Play("LoadingPopup_FadeIn");
                }
            }
        }
    }

    IEnumerator createQuestion()
    {
        yield return new WaitForSeconds(0.5f);

        // Stages 0 to 15 load that stage's pair of images into both slots, and stages 0 and 1 skip
        // the move-in tween; stage 16 shows the six-choice text and view instead.
        if (stage < maxStage - 1)
        {
            objWhoSlot_T1[0].GetComponent<WhoAmIQuestionImage>().setSprImage(this.stage);
            objWhoSlot_T1[1].GetComponent<WhoAmIQuestionImage>().setSprImage(this.stage);

            if (stage > 1)
            {
                DOTween.Play("Who_T1_MoveIn");
                DOTween.Restart("Who_T1_MoveIn");
            }
        }
        else
        {
            objTopUIExplanText.GetComponent<Text>().text = "6개 중 내가 가장 되고 싶은 모습 2개를 선택하세요.";
            DOTween.Play("Who_T2_FadeIn");
        }
    }

    void SetEnableButtons(int type, bool isEnable)
    {
        switch (type)
        {
            case 1:
                objButton_T1[0].GetComponent<Button>().interactable = isEnable;
                objButton_T1[1].GetComponent<Button>().interactable = isEnable;
                break;

            case 2:
                for (int i = 0; i < objButton_T2.Length; i++)
                {
                    // After the first pick indexT2 is 1, so tIndex is 0 and the chosen button is
                    // left alone; e.g. picking button 3 first keeps objButton_T2[2] disabled when
                    // PopupClose re-enables the others.
                    int tIndex = indexT2 - 1;

                    if (tIndex == 0)
                    {
                        if (recordSelect_T2[0] - 1 != i)
                        {
                            objButton_T2[i].GetComponent<Button>().interactable = isEnable;
                        }
                    }
                    else
                    {
                        objButton_T2[i].GetComponent<Button>().interactable = isEnable;
                    }
                }
                break;
        }
    }

    public void SetEnableT1Button()
    {
        SetEnableButtons(1, true);
        objTitleTimer_TitleBar.StartTimer();
    }

    public void SetEnableT2Button()
    {
        SetEnableButtons(2, true);
        objTitleTimer_TitleBar.StartTimer();
    }

    public void click_T1_Button(int index)
    {
        SetEnableButtons(1, false);
        objTitleTimer_TitleBar.StopTimer();

        recordSelect_T1[stage] = index;

        DOTween.Play("Who_T1_FadeOut");
        DOTween.Restart("Who_T1_FadeOut");

        if (index == 0)
        {
            // The check mark goes over the opposite button: choosing left (0) moves it to
            // objButton_T1[1], and choosing right moves it to objButton_T1[0].
            objButton_T1_Check.transform.position = objButton_T1[1].transform.position;
        }
        else if (index == 1)
        {
            objButton_T1_Check.transform.position = objButton_T1[0].transform.position;
        }

        DOTween.Play("Who_T1_Check");
        DOTween.Restart("Who_T1_Check");

        if (stage == 5 || stage == 6 || stage == 7 || stage == 9 || stage == 10 || stage == 11 || stage == 15)    // 해당되는 번호는 A를 선택하면 0번, B를 선택하면 1번이 나와야 한다.
        {
            if (index == 0)
            {
                // On these stages the stored value is inverted, so a left click on stage 5 is
                // recorded as 1 and a right click as 0.
                recordSelect_T1[stage] = 1; // 좌우 이미지가 바뀌기 떄문에 배열번호를 바꾸어준다.
            }
            else if (index == 1)
            {
                recordSelect_T1[stage] = 0;
            }
        }

        if(stage == 0) {
            // The first answer removes the finger hints created by WhoAmI_Tutorial.
            GameObject.Find("Tutorial").GetComponent<WhoAmI_Tutorial>().DestoryFinger();
        }
    }

    public void click_T2_Button(int index)
    {
        // index is 1-based; the pressed button is disabled at once so it cannot be picked twice.
        objButton_T2[index - 1].GetComponent<Button>().interactable = false;

        // 선택한 직업번호
        recordSelect_T2[indexT2] = index;

        objT2Number[indexT2].transform.position = objButton_T2[index - 1].transform.position;

        if (indexT2 == 0)
        {
            DOTween.Play("Who_T2_Number1_FadeIn");
        }
        else if (indexT2 == 1)
        {
            DOTween.Play("Who_T2_Number2_FadeIn");
        }

        // With two slots, the first click moves indexT2 to 1, and the second stops the timer,
        // disables the buttons and starts EndQuestions.
        if (indexT2 < this.recordSelect_T2.Length - 1)
        {
            ++indexT2;
        }
        else
        {
            objTitleTimer_TitleBar.StopTimer();
            SetEnableButtons(2, false);
            StartCoroutine("EndQuestions");
        }
    }

    IEnumerator EndQuestions()
    {
        yield return new WaitForSeconds(0.75f);

        DOTween.Play("Who_T2_FadeOut");

        // T1(16개 문제)에 대한 결과 저장
        for (int i = 1; i <= 16; i++)
        {
            WhoAmIRecord record = new WhoAmIRecord();
            record.No = i;

            // Records 1 to 15 copy recordSelect_T1 at the same index, and record 16 joins the two
            // picks, so buttons 3 then 5 give selectNumbers "3.5" with selectNumber left at 0.
            if(i == 16) {
                record.selectNumbers = recordSelect_T2[0] + "." + recordSelect_T2[1]; // 문자 조합
            }
            else {
                record.selectNumber = recordSelect_T1[i];
            }

            // nextStage serializes recordList as it stands when the stage passes 16, so only
            // records appended by then reach the JSON.
            recordList.recordResult.Add(record);
        }
    }

    /// <summary>
    /// The popup is shown and the live buttons are disabled until PopupClose; neither method
    /// restarts the timer.
    /// </summary>
    public void timerOver() {
        objTitleTimer_TitleBar.StopTimer();

        DOTween.Play("CommonPopup_FadeIn");
        DOTween.Restart("CommonPopup_FadeIn");

        if(stage < maxStage - 1) {
            SetEnableButtons(1, false);
        } else {
            SetEnableButtons(2, false);
        }
    }

    public void PopupClose() {
        if(stage < maxStage - 1) {
            SetEnableButtons(1, true);
        } else {
            SetEnableButtons(2, true);
        }
    }

    /// <summary>
    /// Past stage 16 the JSON goes to NetworkHttp and the loading popup plays; otherwise the timer
    /// display resets and createQuestion builds the next question after half a second.
    /// </summary>
    public void nextStage()
    {
        stage++;
        
        if(stage > maxStage - 1) {  // 다음 게임으로 변경
            string strJsonData = JsonUtility.ToJson(recordList);

            Debug.Log(strJsonData);
            NetworkHttp.Instance.SetPostJsonData(strJsonData);
            DOTween.Play("LoadingPopup_FadeIn");
        } else {
            objTitleTimer_TitleBar.InitTimer();

            StartCoroutine("createQuestion");
        }
    }

    public void StartTutorialEnd_ReadyIn() {
        DOTween.Play("ReadyIn");
    }
}
