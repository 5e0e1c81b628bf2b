/*
 * Blinks this sprite a set number of times and then notifies the tutorial controller for the
 * chosen minigame. StartBlank resets the count and starts Blinker, which alternates transparent
 * and opaque every half second and restarts itself until the count passes maxBlank. It then calls
 * StopBlank, which also works when called directly: it stops the blinking and calls CallbackBlank
 * on the matching component of the object named Tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TutorialBlank : MonoBehaviour {
    /// <summary>
    /// Only WhoAmI and HardepQuestion have explicit values; the rest continue from 3 up to
    /// LostMemory at 10.
    /// </summary>
    public enum MinigameType
    {
        WhoAmI = 1,
        HardepQuestion = 2,
        CarpetFind,
        CarpetSewing,
        AvoidFireball,
        FindAli,
        Bridge,
        OpenDoor,
        StopEngine,
        LostMemory
    }

    public MinigameType typeMinigame;
    public int maxBlank = 4;    // 깜빡이는 횟수(starting number 1)
    public bool isLastHidden = true;    // 마지막에 안보이게 할지 여부 (움직임이 있는 경우 true, 없는경우 false)

    int countBlank = 1;  // Current Count
    public bool isEnableCallback = true;

    // Use this for initialization
    void Start () {
        
	}

    // Update is called once per frame
    void Update () {

    }

    public void StartBlank() {
        countBlank = 1;
        StartCoroutine("Blinker");
    }

    public void StopBlank() {
        StopCoroutine("Blinker");

        // With isEnableCallback false, the blinking stops and nothing is notified.
        if (!isEnableCallback)
        {
            return;
        }

        // WhoAmI has no case, so it and any unlisted value stop blinking without a callback.
        switch (typeMinigame)
        {
            case MinigameType.HardepQuestion:
                GameObject.Find("Tutorial").GetComponent<Hardep_Tutorial>().CallbackBlank();
                break;

            case MinigameType.CarpetFind:
                GameObject.Find("Tutorial").GetComponent<CarpetFind_Tutorial>().CallbackBlank();
                break;

            case MinigameType.FindAli:
                GameObject.Find("Tutorial").GetComponent<FindAli_Tutorial>().CallbackBlank();
                break;

            case MinigameType.AvoidFireball:
                GameObject.Find("Tutorial").GetComponent<AvoidFireball_Tutorial>().CallbackBlank();
                break;

            case MinigameType.Bridge:
                GameObject.Find("Tutorial").GetComponent<Bridge_Tutorial>().CallbackBlank();
                break;

            case MinigameType.LostMemory:
                GameObject.Find("Tutorial").GetComponent<LostMemory_Tutorial>().CallbackBlank();
                break;

            case MinigameType.CarpetSewing:
                GameObject.Find("Tutorial").GetComponent<CarpetSewing_Tutorial>().CallbackBlank();
                break;

            case MinigameType.OpenDoor:
                GameObject.Find("Tutorial").GetComponent<OpenDoor_Tutorial>().CallbackBlank();
                break;

            case MinigameType.StopEngine:
                GameObject.Find("Tutorial").GetComponent<StopEngine_Tutorial>().CallbackBlank();
                break;
        }
    }

    IEnumerator Blinker() {
        gameObject.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);

        yield return new WaitForSeconds(.5f);

        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

        yield return new WaitForSeconds(.5f);

        countBlank++;

        // With maxBlank 4, passes run at counts 1 to 4, giving four blinks over about four seconds
        // before this branch is taken.
        if (countBlank > this.maxBlank)
        {
            // isLastHidden decides whether the sprite ends transparent or stays opaque from the
            // last pass.
            if(isLastHidden)
                gameObject.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);

            StopBlank();
        }
        else
        {
            StartCoroutine("Blinker");
        }
    }
}
