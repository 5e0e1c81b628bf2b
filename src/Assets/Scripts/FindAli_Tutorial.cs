/*
 * Steps the FindAli tutorial through a counter. SetTutorial blocks input and lifts the find box
 * and question into the Tutorial sorting layer. StartTutorial blinks the first point line and sets
 * the counter to 1, and each CallbackBlank call runs the matching step and then increments it. The
 * fourth step is reached when FindAli.checkCorrect reports a find at stage 0. Input is switched
 * through PopupCloseEnableButton, which looks up the FindAli component on the Main Camera each
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FindAli_Tutorial : MonoBehaviour {

    //아래 오브젝트 앞에 다른 스프라이트or블랙 푸른 조명 주기
    public GameObject objFindBox;
    public GameObject objQuestionAli;

    //포인트 라인
    public GameObject objPointLine_1;
    public GameObject objPointLine_2;

    public GameObject prefabFinger;
    private GameObject objFinger;
    int countTutorial;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void SetTutorial() {
        PopupCloseEnableButton(false);

        objFindBox.GetComponent<SpriteRenderer>().sortingLayerName = "Tutorial";
        objFindBox.GetComponent<SpriteRenderer>().sortingOrder = 2;

        objQuestionAli.GetComponent<SpriteRenderer>().sortingLayerName = "Tutorial";
        objQuestionAli.GetComponent<SpriteRenderer>().sortingOrder = 2;
    }

    public void StartTutorial() {
        GameObject.Find("Main Camera").GetComponent<FindAli>().isEnable = false;
        objPointLine_1.transform.position = objFindBox.transform.position;
        objPointLine_1.GetComponent<TutorialBlank>().StartBlank();
        countTutorial ++;
    }

    public void CallbackBlank() {
        if (countTutorial == 1) {
            // Step 1 returns both sprites to the GameObject layer, with the question at order 201
            // drawn above the box at 200.
            objFindBox.GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
            objFindBox.GetComponent<SpriteRenderer>().sortingOrder = 200;

            objQuestionAli.GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
            objQuestionAli.GetComponent<SpriteRenderer>().sortingOrder = 201;

            Destroy(objPointLine_1);
            objPointLine_1 = null;
            DOTween.Play("Tutorial_Blackboard_FadeOut");
        }
        else if (countTutorial == 2) {
            objPointLine_2.transform.position = new Vector3(-0.3f, -0.3f, 0);
            objPointLine_2.GetComponent<TutorialBlank>().StartBlank();
        }
        else if (countTutorial == 3) {
            Destroy(objPointLine_2);
            objPointLine_2 = null;
            // Step 3 places a finger prompt, starts the tutorial timer and lets touches through so
            // that the player can make the find.
            objFinger = Instantiate(prefabFinger, new Vector3(0.08f, -0.86f, 0), Quaternion.identity);
            GetComponent<TutorialTimer>().StartTimer();
            PopupCloseEnableButton(true);
        }
        else if (countTutorial == 4) {
            // Step 4 follows the find: the finger is removed, input is blocked again, and a popup
            // fades in two seconds later.
            GetComponent<TutorialTimer>().StopTimer();
            Destroy(objFinger);
            objFinger = null;
            StartCoroutine("Tutorial_StartPopup");
        }
        else if (countTutorial == 5) {
            // Step 5 fades the tutorial end in after one second.
            StartCoroutine("Tutorial_End");
        }

        countTutorial ++;
    }

    IEnumerator Tutorial_StartPopup() {
        PopupCloseEnableButton(false);
        yield return new WaitForSeconds(2);
        DOTween.Play("CommonPopup_FadeIn2");
    }

    IEnumerator Tutorial_End() {
        yield return new WaitForSeconds(1);
        DOTween.Play("Tutorial_End_FadeIn");
        DOTween.Restart("Tutorial_End_FadeIn");
    }

    public void PopupCloseEnableButton(bool isEnable) {
        GameObject.Find("Main Camera").GetComponent<FindAli>().isEnable = isEnable;
    }

    public void ReturnButtonOrder() {
        DOTween.Play("Blackboard_FadeIn");
        DOTween.Restart("Blackboard_FadeIn");
    }
}
