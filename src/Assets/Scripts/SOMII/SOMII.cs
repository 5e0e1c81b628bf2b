using UnityEngine;
using UnityEngine.SceneManagement;

public class SOMII : MonoBehaviour
{
    void Awake()
    {
        // Forces 1024x768 fullscreen before the first scene loads. Start then hands off to Title.
        Screen.SetResolution(1024, 768, true);
    }

    // Use this for initialization
    void Start ()
    {
        SceneManager.LoadScene("Title");
    }
	
	// Update is called once per frame
	void Update ()
    {
        
	}
}
