/*
 * Runs a multi-stage puzzle minigame: stage 0 is a tutorial round, stages 1, 3 and 4 are
 * single-choice picks, and stage 2 is a four-step ordered pick shown on lamps. Button handlers
 * store the pick in currentSelect or currentSelect2, checkCorrect grades it and
 * clickButton_restart clears it. checkCorrect and timerOver each end a stage by writing a
 * CarpetFindRecord, marking buttons through SetButtonEnable and playing a clip. The isEnable flag
 * lets only the first of them act, until StartStageFadeIn sets it again. Stage changes run through
 * named DOTween animations, and nextStage advances the counter until it reaches maxStage, then
 * hands the collected records to NetworkHttp as JSON.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CarpetFind : MonoBehaviour
{
    // Stage 1
    public GameObject objTitleTimer;
    /// <summary>
    /// Choice buttons per stage, 0-based; a pick of button n (1-based, as held in currentSelect)
    /// maps to element n - 1.
    /// </summary>
    public GameObject[] objCarpetFindButton_0;
    public GameObject[] objCarpetFindButton_1;
    public GameObject[] objCarpetFindButton_2;
    public GameObject[] objCarpetFindButton_3;
    public GameObject[] objCarpetFindButton_4;
    public GameObject objTopUIExplanText;
    /// <summary>
    /// Stage 2 lamps; clickButton_2, clickButton_restart and AutoBigDoorLampLight index them
    /// alongside the four-element currentSelect2 and correct_2, so exactly four lamps are expected.
    /// </summary>
    public GameObject[] objCarpetFindLamps;
    public GameObject objCarpetFindBigDoor;

    public GameObject objCarpetFindButton_Ok;
    public GameObject objCarpetFindButton_Cancel;

    public AudioClip[] audioClip;
    AudioSource audioSource;

    /// <summary>
    /// 1-based number of the picked button in stages 0, 1, 3 and 4; 0 means nothing is picked,
    /// which clickButton_1 and clickButton_3 use to show OK and Cancel only on the first pick.
    /// </summary>
    int currentSelect = 0;
    /// <summary>
    /// Lets the skip key act once, since Input.GetKey stays true on every frame the key is held.
    /// </summary>
    bool isSkipGame = true;

    /// <summary>
    /// Start sets this to 0, so play begins at the tutorial stage.
    /// </summary>
    int stage = 2;
    /// <summary>
    /// nextStage submits the records once stage reaches this value; StartTutorialEnd_ReadyIn resets
    /// it from the package.
    /// </summary>
    int maxStage = 5;

    /// <summary>
    /// Answers as 1-based button numbers; correct_2 is the required bar order for stage 2, one
    /// entry per lamp.
    /// </summary>
    int correct_1 = 3;
    int[] correct_2 = { 4, 1, 3, 2 };
    int correct_3 = 2;
    int correct_4 = 4;
    /// <summary>
    /// Bar numbers picked so far in stage 2, in pick order, with 0 for an empty slot; index_select
    /// is the next slot to fill and also the cursor of the lamp demo coroutine.
    /// </summary>
    int[] currentSelect2 = new int[4];
    int index_select;

    /// <summary>
    /// Stage limit in seconds; it sets the timer and turns remaining time into elapsed time.
    /// </summary>
    float maxTimerTime = 120f;

    TitleTimeBar objTitleTimer_TitleBar;

    CarpetFindRecordList recordList;

    /// <summary>
    /// Gate shared by the click handlers, checkCorrect and timerOver; whichever of the last two
    /// runs first clears it, so a stage is graded once.
    /// </summary>
    public bool isEnable = true;

	// Use this for initialization
	void Start ()
    {
        objTitleTimer_TitleBar = objTitleTimer.GetComponent<TitleTimeBar>();
        objTitleTimer_TitleBar.setTargetTimer(maxTimerTime);

        audioSource = GetComponent<AudioSource>();

        stage = 0;
        recordList = new CarpetFindRecordList();
        recordList.recordResult = new List<CarpetFindRecord>();

        // stage is already 0 here, so both setters force the buttons non-interactable; the buttons
        // are then hidden until the first pick.
        SetEnableOkButton(false);
        SetEnableCancelButton(false);
        DisenableOkCancelButton();

        isEnable = true;
    }

    // test
    void TestServerSend()
    {
        // Builds three sample records for rounds 1 to 3; Random.Range with ints excludes its upper
        // bound, so isCorrect is 0 or 1, elapsedTime runs from 1 to 120 and selectNumber from 2 to
        // 4.
        for (int i = 1; i < 4; i++)
        {
            CarpetFindRecord record = new CarpetFindRecord();

            record.No = i;
            record.isCorrect = Random.Range(0, 2);
            record.elapsedTime = (int)(maxTimerTime - Random.Range(0, 120));

            if (i == 2)
            {
                // Round 2 uses the dot-joined sequence format that checkCorrect writes for stage
                // 2.
                record.selectNumbers = "2.1.3.4";
            }
            else
            {
                record.selectNumber = Random.Range(1, 4) + 1;
            }

            recordList.recordResult.Add(record);
        }

        string jsonData = JsonUtility.ToJson(recordList);
        Debug.Log(jsonData);

        NetworkHttp.Instance.SetPostJsonData(jsonData);
        NetworkHttp.Instance.PostGameResult((int)Loading_SendData.MinigameType.CarpetFind);
    }
	
	// Update is called once per frame
	void Update ()
    {
        // While a pick exists, its button is reselected every frame, so the EventSystem selection
        // stays on it rather than moving to whatever was clicked last.
        if (currentSelect > 0)
        {
            if (stage == 0)
            {
                EventSystem.current.SetSelectedGameObject(objCarpetFindButton_0[currentSelect - 1]);
            }
            else if (stage == 1)
            {
                EventSystem.current.SetSelectedGameObject(objCarpetFindButton_1[currentSelect - 1]);
            }
            else if (stage == 2)
            {
                // Stage 2 reapplies the bar interactability instead of selecting a button.
                SetButtonEnable();
            }
            else if (stage == 3)
            {
                EventSystem.current.SetSelectedGameObject(objCarpetFindButton_3[currentSelect - 1]);
            }
            else if (stage == 4)
            {
                EventSystem.current.SetSelectedGameObject(objCarpetFindButton_4[currentSelect - 1]);
            }
        }


        if (GameData.Instance.isTest)
        {
            if (Input.GetKey("escape"))
            {
                Application.Quit();
            }
            else if (Input.GetKey("a") == true && isSkipGame == true)
            {
                // Plays the loading popup once as a skip in test mode; escape quits instead.
                isSkipGame = false;
                DOTween.Play("LoadingPopup_FadeIn");
            }
        }
    }

    public void timerOver()
    {
        if (isEnable == false)
        {
            return;
        }

        // Clearing the gate here makes a later checkCorrect call do nothing for this stage.
        isEnable = false;
        // recoird
        CarpetFindRecord record = new CarpetFindRecord();

        // A timeout is recorded as wrong, with the full 120 seconds elapsed and no selection;
        // unlike checkCorrect, it also adds a record when stage is 0, with No 0.
        record.No = stage;
        record.isCorrect = 0;
        record.elapsedTime = (int)maxTimerTime;

        recordList.recordResult.Add(record);

        objCarpetFindButton_Ok.GetComponent<CanvasGroup>().interactable = false;
        objCarpetFindButton_Cancel.GetComponent<CanvasGroup>().interactable = false;

        // Points currentSelect at the answer so Update keeps the correct button selected, e.g.
        // correct_1 = 3 selects objCarpetFindButton_1[2]; stage 2 instead replays the correct
        // order on the lamps, and only that path goes on to the next stage from here.
        if (stage == 0)
        {
            currentSelect = 1;
            audioSource.clip = audioClip[1];
        }
        else if (stage == 1)
        {
            currentSelect = correct_1;
            audioSource.clip = audioClip[0];
        }
        else if (stage == 2)
        {
            audioSource.clip = audioClip[0];

            OpenBigDoor(false);
        }
        else if (stage == 3)
        {
            currentSelect = correct_3;
            audioSource.clip = audioClip[1];
        }
        else if (stage == 4)
        {
            currentSelect = correct_4;
            audioSource.clip = audioClip[1];
        }
        // audio
        audioSource.Play();

        SetButtonEnable();

        DOTween.Play("TimeOver");
        DOTween.Restart("TimeOver");
    }

    /// <summary>
    /// With true, hides every lamp and swaps the door sprite; with false, unlights the lamps,
    /// rewinds index_select and starts the demo that lights the correct order and then opens the
    /// door.
    /// </summary>
    void OpenBigDoor(bool isCorrect)
    {
        if (isCorrect == true)
        {
            for (int i = 0; i < objCarpetFindLamps.Length; i++)
            {
                objCarpetFindLamps[i].SetActive(false);
            }

            objCarpetFindBigDoor.GetComponent<CarpetFind_Door>().SetSprOpenDoor();
        }
        else
        {
            for (int i = 0; i < objCarpetFindLamps.Length; i++)
            {
                objCarpetFindLamps[i].GetComponent<CarpetFind_DoorLamp>().SetSprLamp(false);
            }

            index_select = 0;
            StartCoroutine("AutoBigDoorLampLight");
        }
    }

    /// <summary>
    /// Each call waits 0.3 s, lights one lamp with its correct_2 value and restarts itself by name.
    /// With four lamps it runs five times: lamps 0 to 3 light at 0.3 to 1.2 s, and the fifth call,
    /// at about 1.5 s, plays clip 0, opens the door and starts the next stage.
    /// </summary>
    IEnumerator AutoBigDoorLampLight()
    {
        yield return new WaitForSeconds(0.3f);
        if (index_select <= objCarpetFindLamps.Length - 1)
        {
            // The index must be set before SetSprLamp(true), which reads it; SetSprLamp(false)
            // would reset it to 0.
            objCarpetFindLamps[index_select].GetComponent<CarpetFind_DoorLamp>().index = correct_2[index_select];
            objCarpetFindLamps[index_select].GetComponent<CarpetFind_DoorLamp>().SetSprLamp(true);

            index_select++;

            StartCoroutine("AutoBigDoorLampLight");
        }
        else if (index_select == objCarpetFindLamps.Length)
        {
            audioSource.clip = audioClip[0];
            audioSource.Play();

            OpenBigDoor(true);

            StartCoroutine("startNextStage");
        }
    }
    /// <summary>
    /// Moves to the next stage: it clears the pick and either submits the records or resets the
    /// timer, instruction text and intro animation for the new stage.
    /// </summary>
    public void nextStage()
    {
        currentSelect = 0;

        stage++;

        // Ends the game once stage reaches maxStage: with maxStage 4, stages 1 to 3 are played,
        // and leaving stage 3 yields 4, which submits instead of showing a stage.
        if (stage > maxStage - 1)
        {
            string jsonData = JsonUtility.ToJson(recordList);
            Debug.Log(jsonData);

            // Only stores the JSON on NetworkHttp; the loading popup animation follows.
            NetworkHttp.Instance.SetPostJsonData(jsonData);

            DOTween.Play("LoadingPopup_FadeIn");
        }
        else
        {
            objTitleTimer_TitleBar.InitTimer();

            if (stage == 1)
            {
                objTopUIExplanText.GetComponent<Text>().text = "가장 약한 문을 찾아 클릭하세요.";
            }
            else if (stage == 2)
            {
                objTopUIExplanText.GetComponent<Text>().text = "정확한 순서로 막대를 당겨 자물쇠를 여세요.";
            }
            else if (stage == 3)
            {
                objTopUIExplanText.GetComponent<Text>().text = "가장 무거운 항아리를 찾아 클릭하세요.";
            }
            else if (stage == 4)
            {
                objTopUIExplanText.GetComponent<Text>().text = "이 중 한 명만 진실을 말하고 있다면, 진실을 말하고 있는 지브릴을 찾아보세요.";
            }

            // Stage 1 follows the tutorial and plays its end fade-in; later stages play ReadyIn
            // after a 0.5 s pause.
            if (stage > 1)
            {
                StartCoroutine("startReadyIn");
            }
            else
            {
                DOTween.Play("Tutorial_End_FadeIn");
                DOTween.Restart("Tutorial_End_FadeIn");
            }
        }
    }

    IEnumerator startReadyIn()
    {
        yield return new WaitForSeconds(0.5f);

        DOTween.Restart("ReadyIn");
    }

    /// <summary>
    /// In stages 1, 3 and 4, makes only the correct button non-interactable, e.g. correct_1 = 3
    /// disables element 2. In stage 2 it first re-enables all four bars, then disables each bar
    /// already in currentSelect2, so picks {4, 1, 0, 0} leave elements 1 and 2 clickable. Stage 0
    /// changes nothing.
    /// </summary>
    void SetButtonEnable()
    {
        if(stage == 2)
        {
            for(int i = 0; i < 4; i++)
            {
                objCarpetFindButton_2[i].GetComponent<CanvasGroup>().interactable = true;
            }
        }

        for (int i = 0; i < 4; i++)
        {
            if (stage == 1)
            {
                if (correct_1 - 1 == i)
                {
                    objCarpetFindButton_1[i].GetComponent<CanvasGroup>().interactable = false;
                }
            }
            else if (stage == 2)
            {
                if (currentSelect2[i] > 0)
                {
                    objCarpetFindButton_2[currentSelect2[i] - 1].GetComponent<CanvasGroup>().interactable = false;
                }
            }
            else if (stage == 3)
            {
                if (correct_3 - 1 == i)
                {
                    objCarpetFindButton_3[i].GetComponent<CanvasGroup>().interactable = false;
                }
            }
            else if (stage == 4)
            {
                if (correct_4 - 1 == i)
                {
                    objCarpetFindButton_4[i].GetComponent<CanvasGroup>().interactable = false;
                }
            }
        }
    }

    /// <summary>
    /// Grades the pick, records it for stages 1 and up, marks the buttons and sets a clip, then
    /// moves on: stage 0 returns control to the tutorial, stage 2 goes through OpenBigDoor, and
    /// other stages start the fade-out after 0.5 s.
    /// </summary>
    public void checkCorrect()
    {
        if (isEnable == false)
        {
            return;
        }
        isEnable = false;
        SetEnableOkButton(false);
        SetEnableCancelButton(false);

        bool isCorrect = false;

        objTitleTimer_TitleBar.StopTimer();

        if (stage == 0)
        {
            isCorrect = true;
        }
        else if (stage == 1)
        {
            if (currentSelect == correct_1)
            {
                isCorrect = true;
            }
        }
        else if (stage == 2)
        {
            // isCorrect is set to true for each slot and cleared at the first mismatch, so it ends
            // true only when all four picks equal correct_2, i.e. 4.1.3.2.
            for (int i = 0; i < correct_2.Length; i++)
            {  
                isCorrect = true;
                if (currentSelect2[i] != correct_2[i])
                {
                    isCorrect = false;
                    break;
                }
            }
        }
        else if (stage == 3)
        {
            if (currentSelect == correct_3)
            {
                isCorrect = true;
            }
        }
        else if(stage == 4)
        {
            if(currentSelect == correct_4)
            {
                isCorrect = true;
            }
        }

        // recoird
        CarpetFindRecord record = new CarpetFindRecord();

        if (isCorrect == true)
        {
            record.isCorrect = 1;
        }
        else
        {
            record.isCorrect = 0;
        }

        if (stage > 0)
        {
            record.No = stage;
            // Elapsed time is the limit minus the timer's reading, truncated: a reading of 45.7
            // gives (int)74.3 = 74.
            record.elapsedTime = (int)(maxTimerTime - objTitleTimer_TitleBar.getCurrentTime());

            if (stage == 2)
            {
                string selectNumbers = string.Empty;
                for(int i = 0; i < 4; i++)
                {
                    selectNumbers += currentSelect2[i].ToString();
                    if (i < currentSelect2.Length - 1)
                    {
                        selectNumbers += ".";
                    }
                }

                record.selectNumbers = selectNumbers;
            }
            else
            {
                record.selectNumber = currentSelect;
            }

            recordList.recordResult.Add(record);
        }

        SetButtonEnable();

        if (stage == 1)
        {
            audioSource.clip = audioClip[0];
        }
        else if (stage == 2)
        {
            audioSource.clip = audioClip[0];

            OpenBigDoor(isCorrect);
        }
        else if (stage == 0 || stage == 3 || stage == 4)
        {
            audioSource.clip = audioClip[1];
        }

        // A wrong stage 2 answer skips both the sound and the stage change here, because the lamp
        // demo started by OpenBigDoor plays clip 0 and starts the next stage when it ends.
        if (stage != 2 || isCorrect  == true)
        {
            // audio
            audioSource.Play();

            if (stage == 0)
            {
                GameObject.Find("Tutorial").GetComponent<CarpetFind_Tutorial>().CallbackBlank();
            }
            else
            {
                StartCoroutine("startNextStage");
            }
        }
    }

    IEnumerator startNextStage()
    {
        yield return new WaitForSeconds(0.5f);

        StartStageFadeOut();
    }

    /// <summary>
    /// Clears the pick and sets the isEnable gate again before the stage's fade-in; stage values
    /// outside 0 to 4 play no tween.
    /// </summary>
    public void StartStageFadeIn()
    {
        currentSelect = 0;

        isEnable = true;

        if (stage == 0)
        {
            DOTween.Play("CarpetFind0_FadeIn");
        }
        else if (stage == 1)
        {
            DOTween.Play("CarpetFind1_FadeIn");
        }
        else if (stage == 2)
        {
            DOTween.Play("CarpetFind2_FadeIn");
        }
        else if (stage == 3)
        {
            DOTween.Play("CarpetFind3_FadeIn");
        }
        else if (stage == 4)
        {
            DOTween.Play("CarpetFind4_FadeIn");
        }
    }

    public void DisenableOkCancelButton()
    {
        objCarpetFindButton_Ok.SetActive(false);
        objCarpetFindButton_Cancel.SetActive(false);
    }

    /// <summary>
    /// Fades out OK, Cancel and the current stage's objects.
    /// </summary>
    public void StartStageFadeOut()
    {
        DOTween.Play("CarpetFind_ButtonOk_FadeOut");
        DOTween.Restart("CarpetFind_ButtonOk_FadeOut");

        DOTween.Play("CarpetFind_ButtonCancel_FadeOut");
        DOTween.Restart("CarpetFind_ButtonCancel_FadeOut");

        if (stage == 0)
        {
            DOTween.Play("CarpetFind0_FadeOut");
        }
        else if (stage == 1)
        {
            DOTween.Play("CarpetFind1_FadeOut");
        }
        else if (stage == 2)
        {
            DOTween.Play("CarpetFind2_FadeOut");
        }
        else if (stage == 3)
        {
            DOTween.Play("CarpetFind3_FadeOut");
        }
        else if (stage == 4)
        {
            DOTween.Play("CarpetFind4_FadeOut");
        }
    }

    /// <summary>
    /// Clears the current pick so the player can choose again, and fades Cancel out.
    /// </summary>
    public void clickButton_restart()
    {
        SetEnableOkButton(false);
        SetEnableCancelButton(false);

        DOTween.Play("CarpetFind_ButtonCancel_FadeOut");
        DOTween.Restart("CarpetFind_ButtonCancel_FadeOut");

        if (stage == 2)
        {
            // 자물쇠 다시 
            for (int i = 0; i < objCarpetFindLamps.Length; i++)
            {
                objCarpetFindLamps[i].GetComponent<CarpetFind_DoorLamp>().SetSprLamp(false);
                currentSelect2[i] = 0;
            }
            SetEnableOkButton(false);
            SetEnableCancelButton(false);
            SetButtonEnable();
            // OK only fades in after the fourth pick, so it is faded out only when all four slots
            // were filled.
            if (index_select >= currentSelect2.Length)
            {
                DOTween.Play("CarpetFind_ButtonOk_FadeOut");
                DOTween.Restart("CarpetFind_ButtonOk_FadeOut");
            }

            index_select = 0;
        }
        else if (stage == 0)
        {
            // Turning the object off and on runs its OnDisable and OnEnable; resetting
            // currentSelect stops Update from reselecting it.
            objCarpetFindButton_0[0].SetActive(false);
            objCarpetFindButton_0[0].SetActive(true);
            currentSelect = 0;

            DOTween.Play("CarpetFind_ButtonOk_FadeOut");
            DOTween.Restart("CarpetFind_ButtonOk_FadeOut");

            GameObject.Find("Tutorial").GetComponent<CarpetFind_Tutorial>().CallbackBlank();
        }
        else if(stage != 0)
        {
            // Stages 1, 3 and 4 cycle all four of their buttons the same way and clear the pick.
            for (int i = 0; i < 4; i++)
            {
                if (stage == 1)
                {
                    objCarpetFindButton_1[i].SetActive(false);
                    objCarpetFindButton_1[i].SetActive(true);

                    currentSelect = 0;
                }
                else if (stage == 3)
                {
                    objCarpetFindButton_3[i].SetActive(false);
                    objCarpetFindButton_3[i].SetActive(true);

                    currentSelect = 0;
                }
                else if (stage == 4)
                {
                    objCarpetFindButton_4[i].SetActive(false);
                    objCarpetFindButton_4[i].SetActive(true);

                    currentSelect = 0;
                }
            }

            DOTween.Play("CarpetFind_ButtonOk_FadeOut");
            DOTween.Restart("CarpetFind_ButtonOk_FadeOut");
        }
    }

    /// <summary>
    /// In stage 0 the argument is ignored and the button stays non-interactable; SetEnableOkButton
    /// follows the same rule.
    /// </summary>
    public void SetEnableCancelButton(bool isEnable)
    {
        if (stage == 0)
        {
            objCarpetFindButton_Cancel.GetComponent<CanvasGroup>().interactable = false;
        }
        else
        {
            objCarpetFindButton_Cancel.GetComponent<CanvasGroup>().interactable = isEnable;
        }
    }

    public void SetEnableOkButton(bool isEnable)
    {
        if (stage == 0)
        {
            objCarpetFindButton_Ok.GetComponent<CanvasGroup>().interactable = false;
        }
        else
        {
            objCarpetFindButton_Ok.GetComponent<CanvasGroup>().interactable = isEnable;
        }
    }
    /// <summary>
    /// The first pick of a stage (currentSelect still 0) shows OK and Cancel and, in stage 0,
    /// advances the tutorial; later picks only replace the stored number.
    /// </summary>
    public void clickButton_1(int button)
    {
        if (isEnable == false)
        {
            return;
        }

        if (currentSelect == 0)
        {
            objCarpetFindButton_Cancel.SetActive(true);
            objCarpetFindButton_Ok.SetActive(true);

            DOTween.Play("CarpetFind_ButtonCancel_FadeIn");
            DOTween.Restart("CarpetFind_ButtonCancel_FadeIn");

            DOTween.Play("CarpetFind_ButtonOk_FadeIn");
            DOTween.Restart("CarpetFind_ButtonOk_FadeIn");

            if (stage == 0)
            {
                GameObject.Find("Tutorial").GetComponent<CarpetFind_Tutorial>().CallbackBlank();
            }
        }

        EventSystem.current.SetSelectedGameObject(objCarpetFindButton_0[0]);

        currentSelect = button;
    }

    /// <summary>
    /// Adds one bar to the stage 2 sequence by lighting the next lamp with the bar number, storing
    /// it, disabling that bar and advancing index_select. The fourth pick (index_select 3) also
    /// shows OK and Cancel, and once index_select is 4 further clicks are ignored until
    /// clickButton_restart rewinds it.
    /// </summary>
    public void clickButton_2(int button)
    {
        if (isEnable == false || index_select >= currentSelect2.Length)
        {
            return;
        }

        if (index_select >= currentSelect2.Length - 1)
        {
            objCarpetFindButton_Cancel.SetActive(true);
            DOTween.Play("CarpetFind_ButtonCancel_FadeIn");
            DOTween.Restart("CarpetFind_ButtonCancel_FadeIn");

            objCarpetFindButton_Ok.SetActive(true);
            DOTween.Play("CarpetFind_ButtonOk_FadeIn");
            DOTween.Restart("CarpetFind_ButtonOk_FadeIn");
        }

        objCarpetFindLamps[index_select].GetComponent<CarpetFind_DoorLamp>().index = button;
        objCarpetFindLamps[index_select].GetComponent<CarpetFind_DoorLamp>().SetSprLamp(true);

        currentSelect2[index_select] = button;

        SetButtonEnable();
        index_select++;
    }
    
    /// <summary>
    /// Same as clickButton_1, without the tutorial callback.
    /// </summary>
    public void clickButton_3(int button)
    {
        if (isEnable == false)
        {
            return;
        }

        if (currentSelect == 0)
        {
            objCarpetFindButton_Cancel.SetActive(true);
            objCarpetFindButton_Ok.SetActive(true);

            DOTween.Play("CarpetFind_ButtonCancel_FadeIn");
            DOTween.Restart("CarpetFind_ButtonCancel_FadeIn");

            DOTween.Play("CarpetFind_ButtonOk_FadeIn");
            DOTween.Restart("CarpetFind_ButtonOk_FadeIn");
        }

        EventSystem.current.SetSelectedGameObject(objCarpetFindButton_0[0]);

        currentSelect = button;
    }

    /// <summary>
    /// Sets the first real stage and the limit from the package: packages 1 and 2 give maxStage 4
    /// (stages 1 to 3), and package 3 gives 5 (stages 1 to 4). Other package values leave both
    /// fields unchanged.
    /// </summary>
    public void StartTutorialEnd_ReadyIn()
    {
        if (GameData.Instance.GetPackage() == 1)
        {
            stage = 1;
            maxStage = 4;
        }
        else if (GameData.Instance.GetPackage() == 2)
        {
            stage = 1;
            maxStage = 4;
        }
        else if (GameData.Instance.GetPackage() == 3)
        {
            stage = 1;
            maxStage = 5;
        }

        DOTween.Play("ReadyIn");
    }
}
