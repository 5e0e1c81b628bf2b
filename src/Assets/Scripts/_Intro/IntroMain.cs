/*
 * Plays the cartoon frames before each minigame. InitTypeIntro maps currentMinigame to a first
 * frame and an end frame, NextScene steps through them, and LoadMinigame picks the next scene once
 * the fade finishes. The Intro panels read currentScene, so it must be set before they refresh.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class IntroMain : MonoBehaviour
{
    public GameObject[] objSlot;
    public int typeIntro;
    int maxScene;
    public int currentScene = 1;

    // Use this for initialization
    void Start()
    {
        // A replay shows a home button.
        if(GameData.Instance.isEndCartoonAgain)
            DOTween.Play("IntroHomeButton_FadeIn");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitTypeIntro()
    {
        // maxScene stays 1 for minigames 1–10, whose first frame is 4 or more. Their first
        // NextScene therefore ends the sequence, giving one frame each. The prologue shows frames
        // 0–3.
        maxScene = 1;
            typeIntro = GameData.Instance.currentMinigame;
        if (GameData.Instance.currentMinigame == 0)
        {   //PrologueCartoon
            currentScene = 0;
            maxScene = 4;
        }
        else if (GameData.Instance.currentMinigame == 1)
        {
            //WhoAmi
            currentScene = 4;
        }
        else if (GameData.Instance.currentMinigame == 2)
        {
            //HardepQuestion
            currentScene = 5;
        }
        else if (GameData.Instance.currentMinigame == 3)
        {
            //CarpetFind
            currentScene = 6;
        }
        else if (GameData.Instance.currentMinigame == 4)
        {
            //CarpetSewing
            currentScene = 7;
        }
        else if (GameData.Instance.currentMinigame == 5)
        {
            //AvoidFireball
            currentScene = 8;
        }
        else if (GameData.Instance.currentMinigame == 6)
        {
            //FindAli
            currentScene = 9;
        }
        else if (GameData.Instance.currentMinigame == 7)
        {
            //Bridge
            currentScene = 10;
        }
        else if (GameData.Instance.currentMinigame == 8)
        {
            //OpenDoor
            currentScene = 11;
        }
        else if (GameData.Instance.currentMinigame == 9)
        {
            //StopEngine
            currentScene = 12;
        }
        else if (GameData.Instance.currentMinigame == 10)
        {
            //LostMemory
            currentScene = 13;
        }
        else if (GameData.Instance.currentMinigame == 11)
        {
            //Ending
            currentScene = 14;
            // The ending runs frames 14–19, because maxScene is 20.
            maxScene = 6 + currentScene;
        }

        // Needs at least four slots, each with an Intro whose sprite array covers currentScene.
        for (int i = 0; i < 4; i++)
        {
            objSlot[i].GetComponent<Intro>().initScene();
        }
    }

    public void NextScene()
    {
        // For example, in the prologue calls one to three show frames 1–3, and the fourth reaches
        // 4 and fades out.
        currentScene++;
        if (currentScene >= maxScene)
        {
            DOTween.Play("BlackBoard_FadeIn");
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                objSlot[i].GetComponent<Intro>().setNextScene();
            }
            DOTween.Restart("IntroCartoon_FadeIn");
        }               
    }

    public void LoadMinigame() {
        // Admin sessions go back to TestPage.
        if (GameData.Instance.isAdmin)
        {
            SceneManager.LoadScene("TestPage");
            return;
        }
        if (GameData.Instance.isEndCartoonAgain)
        {
            // Replay flow: the prologue leads to minigame 1's title, 10 plays the ending cartoon,
            // and 11 goes to EndPage. Any other number goes to BridgePage, whose Start advances
            // the counter during replays.
            if (GameData.Instance.currentMinigame == 0)
            {
                GameData.Instance.currentMinigame = 1; //PrologueCartoon To WhoAmi
                SceneManager.LoadScene("Title_Mini");
            }
            else if (GameData.Instance.currentMinigame == 10)
            {
                GameData.Instance.currentMinigame = 11; //LostMemory To Ending
                SceneManager.LoadScene("Intro");
            }
            else if (GameData.Instance.currentMinigame == 11) //Already Ending Cartoon
            {
                SceneManager.LoadScene("EndPage");
            }
            else
            {
                SceneManager.LoadScene("BridgePage");
            }        
        }
        else
        {
            // Normal flow: each number loads its own minigame scene, while 0 moves on to minigame
            // 1's title.
            if (GameData.Instance.currentMinigame == 0)
            {
                GameData.Instance.currentMinigame = 1; //PrologueCartoon To WhoAmi
                SceneManager.LoadScene("Title_Mini");
            }
            else if (GameData.Instance.currentMinigame == 1)
            {
                //WhoAmi
                SceneManager.LoadScene("WhoAmI");
            }
            else if (GameData.Instance.currentMinigame == 2)
            {
                //HardepQuestion
                SceneManager.LoadScene("HardepQuestion");
            }
            else if (GameData.Instance.currentMinigame == 3)
            {
                //CarpetFind
                SceneManager.LoadScene("CarpetFind");
            }
            else if (GameData.Instance.currentMinigame == 4)
            {
                //CarpetSewing
                SceneManager.LoadScene("CarpetSewing");
            }
            else if (GameData.Instance.currentMinigame == 5)
            {
                //AvoidFireball
                SceneManager.LoadScene("AvoidFireball");
            }
            else if (GameData.Instance.currentMinigame == 6)
            {
                //FindAli
                SceneManager.LoadScene("FindAli");
            }
            else if (GameData.Instance.currentMinigame == 7)
            {
                //Bridge
                SceneManager.LoadScene("Bridge");
            }
            else if (GameData.Instance.currentMinigame == 8)
            {
                //OpenDoor
                SceneManager.LoadScene("OpenDoor");
            }
            else if (GameData.Instance.currentMinigame == 9)
            {
                //StopEngine
                SceneManager.LoadScene("StopEngine");
            }
            else if (GameData.Instance.currentMinigame == 10)
            {
                //LostMemory
                SceneManager.LoadScene("LostMemory");
            }
            else if (GameData.Instance.currentMinigame == 11)
            {
                //Ending
                SceneManager.LoadScene("EndPage");
            }
        }
       
    }

    public void GotoHome()
    {
            // Resets progress and the replay flag before returning to the title.
            GameData.Instance.currentMinigame = 0;
            GameData.Instance.isEndCartoonAgain = false;
            SceneManager.LoadScene("Title");
    }
}
