/*
 * Shows two pointing-finger hints over the two-choice buttons and removes them when WhoAmI reports
 * the first answer. SetFinger creates both after a 0.75-second delay, and DestoryFinger destroys
 * them and nulls the array so that no later call recreates them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class WhoAmI_Tutorial : MonoBehaviour {
    public GameObject objQuestionButton;
    public GameObject[] objQuestionImages;
    public GameObject prefabFinger;

    private GameObject[] objFingers;

    // Use this for initialization
    void Start()
    {
        objFingers = new GameObject[2];
    }
    public void SetFinger() {
        StartCoroutine("StartSetFinger");
    }

    IEnumerator StartSetFinger() {
        yield return new WaitForSeconds(.75f);

        if (objFingers != null) {
            objFingers[0] = Instantiate(prefabFinger, new Vector3(-2.54f, -2.66f, 0), Quaternion.identity);
            objFingers[1] = Instantiate(prefabFinger, new Vector3(2.32f, -2.66f, 0), Quaternion.identity);
        }
    }
    /// <summary>
    /// If this runs before the delay in StartSetFinger ends, objFingers is already null and the
    /// fingers are never created.
    /// </summary>
    public void DestoryFinger() {
        if(objFingers != null) {
            if(objFingers[0]) {
                Destroy(objFingers[0]);
                objFingers[0] = null;
            }

            if(objFingers[1]) {
                Destroy(objFingers[1]);
                objFingers[1] = null;
            }

            objFingers = null;
        }
    }

    // -------------------------------------------------------------------------------------------
    // Callback Functions
    public void ReturnButtonOrder() {
    }


    // Update is called once per frame
    void Update () {
    }
}
