/*
 * Shows a finger in its idle sprite and switches to its touch sprite a second later, then calls
 * CallbackBlank on CarpetSewing_Tutorial unless isEnableCallback is false. sprFinger needs the
 * idle sprite at index 0 and the touch sprite at 1; StopMove cancels a pending switch and hides
 * the finger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialFinger : MonoBehaviour {
    public Sprite[] sprFinger;  // idle, touch
    public bool isEnableCallback = true;    // 핑거 터치 시 콜백 여부 - No, for CarpetSewing

    // Use this for initialization
    void Start () {
		
	}

    public void StartFingerTouch()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = sprFinger[0];
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

        StartCoroutine("Touch_End");
    }

    public void StopMove()
    {
        StopCoroutine("Touch_End");

        gameObject.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
    }

    IEnumerator Touch_End() {
        yield return new WaitForSeconds(1);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprFinger[1];

        if (isEnableCallback) {
            GameObject.Find("Tutorial").GetComponent<CarpetSewing_Tutorial>().CallbackBlank();
        }
    }
}
