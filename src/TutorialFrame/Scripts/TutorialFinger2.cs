/*
 * Repeats a touch-and-drag hint until StopMove: the idle sprite shows for half a second, then the
 * touch sprite, then after a quarter second the finger moves linearly to the target point over one
 * second. Each cycle lasts 2.25 seconds, after which the finger snaps back to the position
 * recorded in StartFingerTouch and the cycle restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TutorialFinger2 : MonoBehaviour {
    public Sprite[] sprFinger;  // idle, touch
    Vector3 basePos, targetPos;
    bool isAnimation;

    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void Update () {

    }

    public void StartFingerTouch(float x, float y)
    {
        isAnimation = true;
        basePos = transform.position;    // current position
        gameObject.GetComponent<SpriteRenderer>().sprite = sprFinger[0];

        targetPos = new Vector3(x, y, 0);

        if (isAnimation)
        {
            StartCoroutine("Touch_End");
        }

        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }

    public void StopMove()
    {
        isAnimation = false;

        StopCoroutine("Touch_End");

        gameObject.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
    }

    IEnumerator Touch_End()
    {
        yield return new WaitForSeconds(.5f);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprFinger[1];

        yield return new WaitForSeconds(.25f);

        // Start Move
        transform.DOLocalMove(targetPos, 1f).SetEase(Ease.Linear).SetLoops(1).SetAutoKill();

        // The 1.5-second wait outlasts the one-second tween, so the snap back happens after the
        // move has ended.
        yield return new WaitForSeconds(1.5f);

        // Set Base Position
        transform.position = basePos;
        
        if (isAnimation)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = sprFinger[0];

            StartCoroutine("Touch_End");
        }
    }
}
