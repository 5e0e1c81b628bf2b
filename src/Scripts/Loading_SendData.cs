/*
 * Sends a finished minigame's result and then moves to the next scene. StartSendData posts the
 * stored JSON through NetworkHttp when networking is on and a minigame is current; otherwise it
 * just waits 2 s. Callback_SendData handles the server reply and retries once on failure. A
 * successful reply or the offline path ends by fading out the loading popup, and LoadBridgePage
 * then advances currentMinigame and chooses the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Loading_SendData : MonoBehaviour
{

    public MinigameType typeMinigame;
    /// <summary>
    /// StartSendData resets this counter, so each send allows exactly one resend.
    /// </summary>
    private int countResend;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (GameData.Instance.isTest)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.Quit();
            }
            
        }
    }

    public void Callback_SendData(string strData)
    {
        // The literal replies "Error" and "False" count as failure. The first failure shows the
        // network error text and posts once more; after a second failure the popup stays up with
        // the error text and there is no further retry.
        if (strData == "Error" || strData == "False")
        {
            GameObject.Find("PopupText").GetComponent<Text>().text = "네트워크 오류!";

            if (countResend == 0)
            {
                countResend = 1;
                NetworkHttp.Instance.PostGameResult((int)typeMinigame);
            }
        }
        else
        {
            DOTween.Play("LoadingPopup_FadeOut");
        }
    }

    public void StartSendData()
    {
        if (GameData.Instance.isNetwork && GameData.Instance.currentMinigame > 0)
        {
            countResend = 0;
            NetworkHttp.Instance.PostGameResult((int)typeMinigame);
        }
        else
        {
            // When offline or when currentMinigame is 0, nothing is posted and the popup fades out
            // after 2 s.
            StartCoroutine("StartLocalFadeOut");
        }
    }

    IEnumerator StartLocalFadeOut()
    {
        yield return new WaitForSeconds(2);
        DOTween.Play("LoadingPopup_FadeOut");
    }

    public void LoadBridgePage()
    {
        if (GameData.Instance.isAdmin)
        {
            // Admin mode goes back to TestPage without advancing the counter.
            SceneManager.LoadScene("TestPage");
        }
        else
        {
            // For example, currentMinigame 10 becomes 11 and loads Intro, values below 11 load
            // BridgePage, and values above 11 load no scene.
            GameData.Instance.currentMinigame = GameData.Instance.currentMinigame + 1;

            if (GameData.Instance.currentMinigame < 11)
            {
                SceneManager.LoadScene("BridgePage");
            }
            else if (GameData.Instance.currentMinigame == 11)
            {
                SceneManager.LoadScene("Intro");
            }
        }
    }

    /// <summary>
    /// Values start at 0 with Title, so HardepQuestion is 2; this int is what PostGameResult
    /// receives.
    /// </summary>
    public enum MinigameType
    {
        Title,              // 게임아닌 타이틀 구분자.
        WhoAmI,             //나는 누구인가?
        HardepQuestion,     //낱말 개념
        CarpetFind,         //양탄자 찾기
        CarpetSewing,       //양탄자 꿰매기
        AvoidFireball,      //코드블럭 피하기
        FindAli,            //Ali 찾기
        Bridge,             //다리건설
        OpenDoor,           //황금문 열기
        StopEngine,         //기관실 제어
        LostMemory          //기억 상실
    }
}
