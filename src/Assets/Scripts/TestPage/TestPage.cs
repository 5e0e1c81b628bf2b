/*
 * Admin test screen. It sets the package and the network flag, then jumps into any cartoon, bridge
 * page or minigame by number. Each jump writes currentMinigame first, because the loaded scene
 * reads it to decide what to show.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TestPage : MonoBehaviour
{
    public Dropdown dropDown_Package;
    public Toggle toggle_Network;
    public GameObject btn_bridge_ver2;

    // Use this for initialization
    void Start()
    {
        //패키지 번호로 Dropdown List에 표시
        toggle_Network.isOn = GameData.Instance.isNetwork;
        // Dropdown positions 0–2 stand for packages 1–3.
        dropDown_Package.value = GameData.Instance.GetPackage() - 1;

        // A school year above 2 means package 2 or 3, and only then is the second bridge button
        // enabled.
        if (GameData.Instance.data.SchYear > 2)
        {
            btn_bridge_ver2.GetComponent<Button>().interactable = true;
        }
        else
        {
            btn_bridge_ver2.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// Stores the first school year of the chosen package (0→1, 1→3, 2→5), so GetPackage returns
    /// the dropdown index plus 1.
    /// </summary>
    public void Changed_Dropbox()
    {
        //Dropdown에서 선택된 패키지에 따라 설정된 학년을 선택하도록 한다.        
        GameData.Instance.data.SchYear = (dropDown_Package.value * 2)+1;
        if(GameData.Instance.data.SchYear > 2)
        {
            btn_bridge_ver2.GetComponent<Button>().interactable = true;
        }
        else
        {
            btn_bridge_ver2.GetComponent<Button>().interactable = false;
        }
    }

    public void Changed_Toggle()
    {
        GameData.Instance.isNetwork = toggle_Network.isOn;
    }

    public void Click_Cartoons(int index)
    {
        // Intro reads this number to choose which cartoon to play.
        GameData.Instance.currentMinigame = index;
        SceneManager.LoadScene("Intro");
    }

    public void Click_Exit()
    {
        Application.Quit();
    }

    public void Click_Bridge(int index)
    {
        // BridgePage treats this number as the stage being reached.
        GameData.Instance.currentMinigame = index;
        SceneManager.LoadScene("BridgePage");
    }

    public void Click_Games(int index)
    {
        // Numbers 1–11 each load one scene. Any other value is stored but loads nothing.
        GameData.Instance.currentMinigame = index;
        if (GameData.Instance.currentMinigame == 1)
        {
            SceneManager.LoadScene("WhoAmI");
        }
        else if (GameData.Instance.currentMinigame == 2)
        {
            SceneManager.LoadScene("HardepQuestion");
        }
        else if (GameData.Instance.currentMinigame == 3)
        {
            SceneManager.LoadScene("CarpetFind");
        }
        else if (GameData.Instance.currentMinigame == 4)
        {
            SceneManager.LoadScene("CarpetSewing");
        }
        else if (GameData.Instance.currentMinigame == 5)
        {
            SceneManager.LoadScene("AvoidFireball");
        }
        else if (GameData.Instance.currentMinigame == 6)
        {
            SceneManager.LoadScene("FindAli");
        }
        else if (GameData.Instance.currentMinigame == 7)
        {
            SceneManager.LoadScene("Bridge");
        }
        else if (GameData.Instance.currentMinigame == 8)
        {
            SceneManager.LoadScene("OpenDoor");
        }
        else if (GameData.Instance.currentMinigame == 9)
        {
            SceneManager.LoadScene("StopEngine");
        }
        else if (GameData.Instance.currentMinigame == 10)
        {
            SceneManager.LoadScene("LostMemory");
        }
        else if (GameData.Instance.currentMinigame == 11)
        {
            SceneManager.LoadScene("EndPage");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
