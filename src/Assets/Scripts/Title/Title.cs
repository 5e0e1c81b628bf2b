/*
 * Title screen login flow. ClickCodeInput handles an empty code and two fixed codes locally, and
 * sends any other code to NetworkHttp. Callback_ClickCodeInput takes a result string and reads
 * GameData.Instance.data, so that data must be filled before it runs. On success it pre-fills the
 * profile form. ClickInformationInput posts the form, or skips ahead when offline.
 * Callback_ClickInformationInput uses gamecode to choose between a completed popup, resuming
 * through StartGameContinue, or a fresh start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Title : MonoBehaviour
{
    public GameObject objPopupWindow;
    public InputField inputField_Code;
    public Text Text_Agency;
    public InputField inputField_Agency;
    public Dropdown dropDown_SchYear;
    public InputField inputField_SchPart;
    public InputField inputField_SchNum;
    public InputField inputField_Name;
    public Dropdown dropDown_SchPart;
    public Dropdown dropDown_SchNum;
    public Dropdown dropDown_Gender;

    PopupWindow_Select popupWindow;
    int inputStep;

    // Use this for initialization
    void Start () {
        popupWindow = objPopupWindow.GetComponent<PopupWindow_Select>();
        // The options are built in code: class 0–50 and number 0–100. Each option's index equals
        // its displayed value, which Callback_ClickCodeInput relies on when it copies values into
        // the dropdowns.
        dropDown_SchPart.options.Clear();
        dropDown_SchNum.options.Clear();

        //Inspector에서 등록안되도록 한다.
        //요구사항으로 50반이 넘지 않아야 한다.
        for (int x = 0; x <= 100; x++)
        {
            if (x <= 50)
            {
                dropDown_SchPart.options.Add(new Dropdown.OptionData() { text = x.ToString() });
            }
            dropDown_SchNum.options.Add(new Dropdown.OptionData() { text = x.ToString() });
        }
        // Setting 1 and then 0 forces a real value change, so each dropdown refreshes its caption
        // to option 0. Assigning the value it already has does not refresh.
        dropDown_SchYear.value = 1;
        dropDown_SchPart.value = 1;
        dropDown_SchNum.value = 1;

        dropDown_SchYear.value = 0;
        dropDown_SchPart.value = 0;
        dropDown_SchNum.value = 0;
    }

    public void StartIntroCartoon()
    {
        SceneManager.LoadScene("Intro");
    }

    // Update is called once per frame
    void Update () {

    }

    public void ClickCodeInput()
    {
        // Play followed by Restart makes the popup fade in again even if that tween has already
        // run.
        if (inputField_Code.text.Length == 0)
        {
            Debug.Log("Not Input Text");
            popupWindow.SetMessage(PopupWindow.PopupType.NoInput);
            DOTween.Play("CommonPopup_FadeIn");
            DOTween.Restart("CommonPopup_FadeIn");
        }
        else if (inputField_Code.text == "pelvitor_admin")
        {
            // One fixed code turns the network off and moves on to the profile form. The other
            // sets school year 5 (package 3) and opens TestPage in admin mode.
            GameData.Instance.isTest = true;
            GameData.Instance.isNetwork = false;
            DOTween.Play("InputCode_MoveOut");
        }
        else if (inputField_Code.text == "pelvitor_testpage")
        {
            GameData.Instance.data.SchYear = 5;
            GameData.Instance.isNetwork = false;
            GameData.Instance.isAdmin = true;
            GameData.Instance.isTest = true;
            SceneManager.LoadScene("TestPage");
        }
        else
        {
            // Any other code is checked by the server.
            NetworkHttp.Instance.CheckSerialCode(inputField_Code.text);
        }
    }

    public void Callback_ClickCodeInput(string strData)
    {
        // "Error" means the request failed and "False" means the code was rejected. Any other
        // string counts as accepted.
        if (strData == "Error")
        {
            popupWindow.SetMessage(PopupWindow.PopupType.NetworkError);
            DOTween.Play("CommonPopup_FadeIn");
            DOTween.Restart("CommonPopup_FadeIn");
        }
        else if (strData == "False")
        {
            popupWindow.SetMessage(PopupWindow.PopupType.AuthFailed);
            DOTween.Play("CommonPopup_FadeIn");
            DOTween.Restart("CommonPopup_FadeIn");
        }
        else if (GameData.Instance.data.Finish == 0)
        {
            // Out-of-range values are reset, for example SchYear 0 or 7 becomes 1. A reset class
            // or number leaves its dropdown at the 0 that Start selected.
            if (GameData.Instance.data.SchYear < 1 || GameData.Instance.data.SchYear > 6)
            {
                GameData.Instance.data.SchYear = 1;
            }
            if (GameData.Instance.data.SchPart < 0 || GameData.Instance.data.SchPart > 50)
            {
                GameData.Instance.data.SchPart = 0;
            }
            else
            {
                dropDown_SchPart.value = GameData.Instance.data.SchPart;
            }
            if (GameData.Instance.data.SchNum < 0 || GameData.Instance.data.SchNum > 100)
            {
                GameData.Instance.data.SchNum = 0;
            }
            else
            {
                dropDown_SchNum.value = GameData.Instance.data.SchNum;
            }
            // Gender 2 selects the second option and any other value selects the first.
            // ClickInformationInput sends value+1, so 1 and 2 survive the round trip.
            if (GameData.Instance.data.Gender == 2)
            {
                dropDown_Gender.value = 1;
            }
            else
            {
                dropDown_Gender.value = 0;
            }
          
            DOTween.Play("InputCode_MoveOut");
            Text_Agency.text = GameData.Instance.data.schname.Trim();
            // Dropdown index is the school year minus 1.
            dropDown_SchYear.value = GameData.Instance.data.SchYear - 1;
            inputField_Name.text = GameData.Instance.data.Name.Trim();
            dropDown_SchYear.Select(); 
        }
        else
        {
            // A nonzero Finish means the test for this code is already done.
            popupWindow.SetMessage(PopupWindow.PopupType.CompleteCode);
            DOTween.Play("CommonPopup_FadeIn");
            DOTween.Restart("CommonPopup_FadeIn");
        }
    }

    public void Callback_ClickInformationInput(string strData)
    {
        // gamecode of 10 or more gives the completed popup, 1–9 fades out to resume, and 0 shows a
        // fresh start.
        if (GameData.Instance.data.gamecode >= 10)
        {
            popupWindow.SetMessage(PopupWindow.PopupType.CompleteCode);
            DOTween.Play("CommonPopup_FadeIn");
            DOTween.Restart("CommonPopup_FadeIn");
        }
        else if (GameData.Instance.data.gamecode > 0)
        {
            DOTween.Play("BlackBoard_FadeIn");
        }
        else
        {
            DOTween.Play("InputInformation_MoveOut");
        }
    }
    
    public void StartGameContinue()
    {
        // Resumes at the minigame after the last one cleared. For example, gamecode 6 gives 7,
        // which becomes 8 in package 1.
        GameData.Instance.currentMinigame = GameData.Instance.data.gamecode + 1;
        //SOMII 경우 스테이지 별로 1클리어 시 스테이지7 (드릴작업) 으로 강제 진입.
        if (GameData.Instance.GetPackage() == 1 && GameData.Instance.currentMinigame == 7)
        {
            GameData.Instance.currentMinigame = 8;
        }
        SceneManager.LoadScene("Title_Mini");
    }

    public void ClickInformationInput()
    {
        //매개변수가 int 형태여야 한다.
        //텍스트의 값이 +1 된 상태
        int schYear = dropDown_SchYear.value + 1;
        // The year is stored locally even when offline, so GetPackage reflects the choice.
        GameData.Instance.data.SchYear = schYear;

        if (GameData.Instance.isNetwork)
        {
            Dictionary<string, string> wwwForm = new Dictionary<string, string>();
            wwwForm.Add("PRO", "save");
            wwwForm.Add("sid", GameData.Instance.data.SID.ToString());
            wwwForm.Add("hid", GameData.Instance.data.HID.ToString());
            wwwForm.Add("schyear", schYear.ToString());
            wwwForm.Add("schpart", (dropDown_SchPart.value).ToString());
            wwwForm.Add("schnum", (dropDown_SchNum.value).ToString());

            // Sent as 1 or 2, matching how Callback_ClickCodeInput reads Gender back.
            wwwForm.Add("Gender", (dropDown_Gender.value+1).ToString());
            
            string name = inputField_Name.text.Trim();
            wwwForm.Add("Name", name);

            NetworkHttp.Instance.PostUserInformaion(wwwForm);
        }
        else
        {
            // Offline mode skips the save and moves straight past the form.
            DOTween.Play("InputInformation_MoveOut");
        }
    }

    public void ClickPopupClose()
    {
        // Finds the confirm button by object name, so the scene object must be called
        // Button_Confirm.
        if(inputStep == 0)
            GameObject.Find("Button_Confirm").GetComponent<Button>().interactable = true;
    }
}
