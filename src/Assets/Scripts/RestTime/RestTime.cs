using UnityEngine;
using UnityEngine.SceneManagement;

public class RestTime : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Goes on to the next title screen and leaves currentMinigame as it is.
    /// </summary>
    public void StartNextMinigameTitle()
    {
        SceneManager.LoadScene("Title_Mini");
    }
}
