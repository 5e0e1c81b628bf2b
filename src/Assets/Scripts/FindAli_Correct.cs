/*
 * Turns a held mouse button into a hit or a miss for one target object in the FindAli game, and
 * skips all checks while FindAli.isEnable is false. A touch counts as correct only when the
 * collider under the pointer belongs to this object and its stageNumber equals the current stage.
 * Only targets of the current stage report a wrong touch.
 */
using UnityEngine;
using DG.Tweening;

public class FindAli_Correct : MonoBehaviour {

    public int stageNumber;
    GameObject mainCamera;
    FindAli findAli;

    // Use this for initialization
    void Start() {
        mainCamera = GameObject.Find("Main Camera");
        findAli = mainCamera.GetComponent<FindAli>();
    }

    // Update is called once per frame
    void Update() {
        // GetMouseButton stays true on every frame the button is held. Both report paths turn
        // isEnable off, so this check makes one press report once.
        if (findAli.isEnable == false) return;

        if (Input.GetMouseButton(0)) {
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Collider2D hit = Physics2D.OverlapPoint(touchPos);
            // Lerp with t = 1 returns the pointer's world position, and converting the Vector2
            // sets z to 0, so the mark appears at the touch point.
            Vector3 originPos = Vector2.Lerp(transform.position, Camera.main.ScreenToWorldPoint(Input.mousePosition), 1);

            bool isCorrect = false;
            if (hit && findAli.getStage() == stageNumber && hit.gameObject == gameObject) {
                isCorrect = true;
            } 

            if (isCorrect == true) {
                findAli.checkCorrect();
                findAli.start_OX_Ani(true, originPos);
            } else {
                if(findAli.getStage() == stageNumber)
                    findAli.start_OX_Ani(false, originPos);
            }
        }
    }
}
