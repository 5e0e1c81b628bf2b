/*
 * Moves this sprite out to a target point and back once, then hides it and calls CallbackBlank on
 * OpenDoor_Tutorial. StartMoveEye shows it and records the start position. Move_Start waits half a
 * second, tweens out over two seconds, waits until that ends and tweens back, and MoveEnd runs
 * when the return completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TutorialEye : MonoBehaviour {
    Vector3 basePos, targetPos;
    bool isAnimation;

    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void Update () {
		
	}

    public void StartMoveEye(float x, float y) {
        isAnimation = true;
        basePos = transform.position;    // current position
        targetPos = new Vector3(x, y, 0);

        if(isAnimation)
        {
            StartCoroutine("Move_Start");
        }

        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }

    public void StopMove()
    {
        isAnimation = false;

        StopCoroutine("Move_Start");

        gameObject.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
    }

    IEnumerator Move_Start()
    {
        yield return new WaitForSeconds(.5f);

        transform.DOLocalMove(targetPos, 2f).SetEase(Ease.Linear).SetLoops(1).SetAutoKill();

        yield return new WaitForSeconds(2.5f);

        // After StopMove, isAnimation is false, so no return tween and no callback happen.
        if (isAnimation)
        {
            transform.DOLocalMove(basePos, 2f).SetEase(Ease.Linear).SetLoops(1).SetAutoKill().OnComplete(() => {
                this.MoveEnd();
            });
        }
    }

    void MoveEnd() {
        StopMove();

        GameObject.Find("Tutorial").GetComponent<OpenDoor_Tutorial>().CallbackBlank();
    }
}
