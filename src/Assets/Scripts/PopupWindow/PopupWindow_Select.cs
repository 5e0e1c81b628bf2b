/*
 * Shows one of five fixed popup messages, chosen by the integer value of a popup type.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupWindow_Select : MonoBehaviour
{
    public PopupWindow.PopupType typePopup;
    public Text textMessage;
    string[] message = { "내용을 빠짐없이 입력하세요.", "인증 오류 입니다.", "네트워크 오류 입니다.", "서버 오류입니다."
        , "이미 검사가 완료된 코드입니다."};
    // Use this for initialization
    void Start ()
    {
        
    }
    
    // Update is called once per frame
    void Update ()
    {
        
    }

    public void SetMessage(PopupWindow.PopupType typeP)
    {
        typePopup = typeP;
        // The enum's integer value indexes the message array directly, so any value of 5 or more
        // throws.
        if(textMessage)
            textMessage.text = message[((int)typePopup)];
    }
}
