/*
 * One cartoon panel. Both refresh methods set its sprite to the sprCartoons entry at the
 * IntroMain's currentScene.
 */
using UnityEngine;

public class Intro : MonoBehaviour
{
    public Sprite[] sprCartoons;
    SpriteRenderer spriteRenderer;
    IntroMain introMain;
    public int currentSlot = 1;

    void Start ()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // The IntroMain is found on the object named "Main Camera" during Start. Refresh calls
        // made before Start would hit null fields.
        introMain = GameObject.Find("Main Camera").GetComponent<IntroMain>();
    }

    // Update is called once per frame
    void Update ()
    {

    }

    public void initScene()
    {
        spriteRenderer.sprite = sprCartoons[introMain.currentScene];
    }

    public void setNextScene()
    {
        spriteRenderer.sprite = sprCartoons[introMain.currentScene];
    }
}
