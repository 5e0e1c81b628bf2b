/*
 * Drives the progress board shown between minigames, keyed by the shared stage counter
 * GameData.Instance.currentMinigame. Start lights the stages already cleared on the Bridge_Stage
 * board. StageClear picks and fades in a cartoon for the current number. StageClearOn lights the
 * newly reached stage. LoadIntroCartoon then picks the next scene. In package 1 the counter jumps
 * from 7 to 8, so those stages line up with the board layout that Bridge_Stage builds for that
 * package.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class BridgePage : MonoBehaviour
{
    public GameObject objBridgeStage;
    public GameObject[] objBridgeCartoon_Cut;

    // Use this for initialization
    void Start()
    {
        // When the cartoons are replayed, the counter is advanced here before the board is drawn.
        // For example, 3 becomes 4, and InitBridgePage(3) then lights slots 0–2.
        if (GameData.Instance.isEndCartoonAgain)
        {
            GameData.Instance.currentMinigame += 1;
        }
        // InitBridgePage receives the number of stages already cleared, which is one less than the
        // current minigame number.
        objBridgeStage.GetComponent<Bridge_Stage>().InitBridgePage(GameData.Instance.currentMinigame - 1);
    }

    public void StageClear()
    {
        // The cartoon is chosen from the counter before the package-1 jump below, so at 7 the
        // cartoon for 7 is still the one shown.
        InitCartoon();
        DOTween.Play("BridgePage_StageClear");

        //SOMII 경우 스테이지 별로 1클리어 시 스테이지7 (드릴작업) 으로 강제 진입.
        if (GameData.Instance.GetPackage() == 1 && GameData.Instance.currentMinigame == 7)
        {
            // After this, LoadIntroCartoon and every later screen see 8.
            GameData.Instance.currentMinigame = 8;
        }
    }

    void InitCartoon()
    {
        // Each number from 2 to 10 selects a layout tween and, except for 3, an image index. Cut
        // [0] pairs with the 2-cut fade and cut [1] with the 3-cut fade. Number 1 and values above
        // 10 show nothing.
        if(GameData.Instance.currentMinigame == 2)
        {
            //Gosit Carpet 1
            objBridgeCartoon_Cut[0].GetComponent<Bridge_Cartoon>().InitCartoonImage(0);
            DOTween.Play("BridgePage_2Cut_FadeIn");
        }
        else if (GameData.Instance.currentMinigame == 3)
        {
            //Gosit Carpet 2
            DOTween.Play("BridgePage_4Cut_FadeIn");
        }
        else if (GameData.Instance.currentMinigame == 4)
        {
            //Pelvitor Carpet 1
            objBridgeCartoon_Cut[0].GetComponent<Bridge_Cartoon>().InitCartoonImage(1);
            DOTween.Play("BridgePage_2Cut_FadeIn");
        }
        else if (GameData.Instance.currentMinigame == 5)
        {
            //Pelvitor Carpet 2
            objBridgeCartoon_Cut[0].GetComponent<Bridge_Cartoon>().InitCartoonImage(2);
            DOTween.Play("BridgePage_2Cut_FadeIn");
        }
        else if (GameData.Instance.currentMinigame == 6)
        {
            //Ali 1
            objBridgeCartoon_Cut[1].GetComponent<Bridge_Cartoon>().InitCartoonImage(0);
            DOTween.Play("BridgePage_3Cut_FadeIn");
        }
        else if (GameData.Instance.currentMinigame == 7)
        {
            //Ali 2
            objBridgeCartoon_Cut[1].GetComponent<Bridge_Cartoon>().InitCartoonImage(1);
            DOTween.Play("BridgePage_3Cut_FadeIn");
        }
        else if (GameData.Instance.currentMinigame == 8)
        {
            //Good End Drill 
            objBridgeCartoon_Cut[0].GetComponent<Bridge_Cartoon>().InitCartoonImage(3);
            DOTween.Play("BridgePage_2Cut_FadeIn");
        }
        else if (GameData.Instance.currentMinigame == 9)
        {
            //Bad End Memory
            objBridgeCartoon_Cut[0].GetComponent<Bridge_Cartoon>().InitCartoonImage(4);
            DOTween.Play("BridgePage_2Cut_FadeIn");
        }
        else if (GameData.Instance.currentMinigame == 10)
        {
            //Good End Restore
            objBridgeCartoon_Cut[0].GetComponent<Bridge_Cartoon>().InitCartoonImage(5);
            DOTween.Play("BridgePage_2Cut_FadeIn");
        }
    }

    public void StageClearOn()
    {
        // Lights slot currentMinigame-1, the stage just reached, so the counter must be at least 1
        // here.
        objBridgeStage.GetComponent<Bridge_Stage>().OnBridgePage(GameData.Instance.currentMinigame);
        GetComponent<AudioSource>().Play();
        DOTween.Play("IntroButton_ScaleUp");
    }

    public void LoadIntroCartoon()
    {
        // Admin sessions go back to TestPage without touching the counter.
        if (GameData.Instance.isAdmin)
        {
            SceneManager.LoadScene("TestPage");
            return;
        }
        //SOMII 경우 스테이지 별로 1클리어 시 스테이지7 (드릴작업) 으로 강제 진입.
        if (GameData.Instance.GetPackage() == 1 && GameData.Instance.currentMinigame == 7)
        {
            // Repeats the jump made in StageClear. If StageClear already ran, the value is 8 and
            // this check does nothing.
            GameData.Instance.currentMinigame = 8;
        }

        if (GameData.Instance.isEndCartoonAgain )
        {
            SceneManager.LoadScene("Title_Mini");
        }
        else
        {
            // Only a normal run after minigame 6 goes through RestTime first. Replays always go
            // straight to Title_Mini.
            if (GameData.Instance.currentMinigame == 6)
            {
                SceneManager.LoadScene("RestTime");
            }
            else
            {
                SceneManager.LoadScene("Title_Mini");
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
