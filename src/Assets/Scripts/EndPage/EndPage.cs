/*
 * End screen. ClickButtons stores the chosen action, locks every button and starts a fade, then
 * StartButtonExecute carries out the stored choice.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class EndPage : MonoBehaviour
{
    public GameObject[] objButtons;
    int type;

	// Use this for initialization
	void Start ()
	{
        // Arriving here ends any replay in progress.
        GameData.Instance.isEndCartoonAgain = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void ClickButtons(int _type)
    {
        // 0 replays the cartoons, 1 goes home and 2 quits. StartButtonExecute ignores any other
        // value.
        type = _type;
        for (int i=0;i< objButtons.Length; i++)
        {
            objButtons[i].GetComponent<CanvasGroup>().interactable = false;
        }
        DOTween.Play("BlackBoard_FadeIn");
    }

    public void StartButtonExecute()
    {
        if(type == 0)
        {
            GotoCartoons();
        }
        else if (type == 1)
        {
            GotoHome();
        }
        else if (type == 2)
        {
            ApplicationQuit();
        }
    }

    void ApplicationQuit()
    {
        Application.Quit();
    }

    void GotoHome()
    {
        GameData.Instance.currentMinigame = 0;
        GameData.Instance.isEndCartoonAgain = false;
        SceneManager.LoadScene("Title");
    }

    void GotoCartoons()
    {
        GameData.Instance.currentMinigame = 0;
        // Starting from 0 with the replay flag set makes Intro begin at the prologue, and later
        // scenes take their replay branches.
        GameData.Instance.isEndCartoonAgain = true;
        SceneManager.LoadScene("Intro");
    }
}
