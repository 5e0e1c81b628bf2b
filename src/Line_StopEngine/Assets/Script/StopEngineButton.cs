/*
 * Shows the pressed sprite for 0.2 seconds after each press, then the default one.
 */
using System.Collections;
using UnityEngine;

public class StopEngineButton : MonoBehaviour
{
    public Sprite[] sprButton;  // 0: 기본, 1: 눌림

    public void StartPressButton()
    {
        // Cancelling the pending release lets a repeat press restart the full wait.
        StopCoroutine("ReleaseButton");
        GetComponent<SpriteRenderer>().sprite = sprButton[1];
        StartCoroutine("ReleaseButton");
    }

    IEnumerator ReleaseButton()
    {
        yield return new WaitForSeconds(0.2f);
        GetComponent<SpriteRenderer>().sprite = sprButton[0];
    }
}
