/*
 * Scene-persistent singleton holding the session state that all screens share. This includes the
 * minigame counter, replay/admin/test flags, the network switch and the player's Data record.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    private static GameData instance = null;

    public static GameData Instance
    {
        get
        {
            // Stays null until a GameData's Awake has run, so reading it earlier gives null.
            return instance;
        }
    }

    public int currentMinigame;
    public bool isEndCartoonAgain;
    public bool isAdmin;
    public bool isTest;

    public Data data;

    public bool isNetwork = true;

    private void Awake()
    {
        // A second copy destroys its whole GameObject, so the first instance keeps its state
        // across scene loads.
        if ((instance != null) && (instance != this))
        {
            Destroy(this.gameObject);
            Debug.Log("GameData Destroy");
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void InitData()
    {
        currentMinigame = 0;
        isEndCartoonAgain = false;
    }

    /// <summary>
    /// Package by school year: 1–2 gives 1, 3–4 gives 2 and 5–6 gives 3. Any other year, including
    /// 0, falls back to 1.
    /// </summary>
    public int GetPackage()
    {
        int value = 1;
        if (data.SchYear == 1 || data.SchYear == 2)
        {
            value = 1;
        }
        else if (data.SchYear == 3 || data.SchYear == 4)
        {
            value = 2;
        }
        else if (data.SchYear == 5 || data.SchYear == 6)
        {
            value = 3;
        }
        return value;
    }

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        
	}
}
