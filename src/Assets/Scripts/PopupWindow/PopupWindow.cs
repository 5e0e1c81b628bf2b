using UnityEngine;

public class PopupWindow : MonoBehaviour
{
    // PopupWindow_Select.message 의 순서와 같다.
    public enum PopupType
    {
        NoInput = 0,        // 내용을 빠짐없이 입력하세요.
        AuthFailed = 1,     // 인증 오류 입니다.
        NetworkError = 2,   // 네트워크 오류 입니다.
        CompleteCode = 4    // 이미 검사가 완료된 코드입니다.
    }
}
