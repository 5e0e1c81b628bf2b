/*
 * One of the picture answer buttons. Each frame it polls the mouse, switches between three sprites
 * per stage (normal, hover, pressed), and on a click inside its own collider plays a sound and
 * reports numberButton to the HardepQuestion on the Main Camera. sprButton is laid out in groups
 * of three per stage and read through GetSprIndex. SetSprImage resets the button for a new
 * question, and a short coroutine shows the normal sprite again after a press.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HardepImageButton : MonoBehaviour
{

    public Sprite[] sprButton;

    private GameObject mainCamera;
    private AudioSource audioSource;
    private HardepQuestion hardepQuestion;
    private SpriteRenderer spriteRenderer;
    private bool isPressed;
    
    public int numberButton;
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        mainCamera = GameObject.Find("Main Camera");
        audioSource = GetComponent<AudioSource>();
        hardepQuestion = mainCamera.GetComponent<HardepQuestion>();
    }

    public void SetSprImage()
    {
        isPressed = false;
        if (spriteRenderer)
        {
            spriteRenderer.sprite = sprButton[GetSprIndex(0)];
        }
    }

    /// <summary>
    /// Returns stage * 3 + type, where type 0, 1 and 2 are used below for normal, hover and
    /// pressed; for example, stage 2 hover gives index 7. It falls back to stage 0 while the
    /// HardepQuestion reference is unset, such as before Start.
    /// </summary>
    private int GetSprIndex(int type)
    {
        int index = 0;
        if (hardepQuestion)
        {
            index = mainCamera.GetComponent<HardepQuestion>().GetCurrentStage();
        }
        return index * 3 + type;
    }

    private void Update()
    {
        // During stage 0 (the tutorial), only button 4 reacts; every other button ignores input
        // until the stage moves past 0.
        if (numberButton != 4)
        {
            if (mainCamera.GetComponent<HardepQuestion>().GetCurrentStage() == 0)
                return;
        }

        // isEnable is set by HardepQuestion.SetEnableButtons and switched on and off by the
        // tutorial steps.
        if (!hardepQuestion.isEnable)
        {
            return;
        }

        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // OverlapPoint gives the collider under the cursor; the button reacts only when that
        // collider belongs to its own GameObject.
        Collider2D hit = Physics2D.OverlapPoint(mousePos);

        if (!isPressed)
        {
            spriteRenderer.sprite = sprButton[GetSprIndex(0)];
        }

        if (Input.GetMouseButtonDown(0) && !isPressed)
        {
            if (hit && hit.gameObject == gameObject)
            {
                audioSource.Play();
                spriteRenderer.sprite = sprButton[GetSprIndex(2)];
                // isPressed blocks further clicks and hover swaps, and only SetSprImage clears it,
                // so each button answers at most once per question.
                isPressed = true;
                mainCamera.GetComponent<HardepQuestion>().checkCorrect(numberButton);
                StartCoroutine("ReleaseButton");
            }
        }
        else if (!isPressed)
        {
            if (hit && hit.gameObject == gameObject)
            {
                spriteRenderer.sprite = sprButton[GetSprIndex(1)];
            }
        }
    }

    /// <summary>
    /// Shows the normal sprite again after 0.2 s while isPressed stays true.
    /// </summary>
    IEnumerator ReleaseButton()
    {
        yield return new WaitForSeconds(0.2f);
        spriteRenderer.sprite = sprButton[GetSprIndex(0)];
    }
}
