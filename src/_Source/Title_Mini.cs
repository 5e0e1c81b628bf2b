/*
 * Shows the title sprite for the current minigame, and after a five-second countdown plays the
 * "BlackBoard_FadeIn" tween once. StartIntroCartoon loads the Intro scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Title_Mini : MonoBehaviour
{
    public Sprite[] sprTitle;
    private SpriteRenderer spriteRenderer;

    static private float maxTime = 5.0f;

    private float currentTime;
    private bool isTimer;

    private void Start()
    {
        spriteRenderer  = GetComponent<SpriteRenderer>();

        // currentMinigame counts from 1, so a value of 1 selects sprTitle[0].
        spriteRenderer.sprite = sprTitle[GameData.Instance.currentMinigame - 1];

        StartTimer();
    }

    private void Update()
    {
        if (isTimer)
        {
            // Zero is checked before subtracting, so the tween fires on the first frame after the
            // time runs out, and isTimer stops it from firing again.
            if (currentTime <= 0)
            {
                isTimer = false;
                DOTween.Play("BlackBoard_FadeIn");
            }
            else
            {
                currentTime -= Time.deltaTime;
            }
        }
    }

    public void StartTimer()
    {
        currentTime = maxTime;
        isTimer = true;
    }

    public void StartIntroCartoon()
    {
        SceneManager.LoadScene("Intro");
    }
}
