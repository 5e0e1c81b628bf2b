/*
 * Tracks whether this piece overlaps slot-tagged box and circle colliders and reports to the
 * StopEngine component on Main Camera when it leaves a slot's box. isCorrect is fixed in Start
 * from whether typeValve equals typeObject, so both must be assigned before Start runs.
 */
using UnityEngine;

public class StopEngineObject : MonoBehaviour {
    [HideInInspector]
    public int typeValve, typeObject;
    [HideInInspector]
    public bool collBox, collCircle;

    GameObject mainCamera;
    bool isCorrect;
    [HideInInspector]
    public bool isDelete;

    BoxCollider2D boxColl;
    CircleCollider2D circleColl;
    
	void Start () {
        collBox = false;
        collCircle = false;
        mainCamera = GameObject.Find("Main Camera");
        boxColl = GetComponent<BoxCollider2D>();
        circleColl = GetComponent<CircleCollider2D>();

        if(typeValve == typeObject) {
            isCorrect = true;
        } else {
            isCorrect = false;
        }
    }
	
	// Update is called once per frame
	void Update () {
	    	
	}

    void OnTriggerEnter2D(Collider2D coll) {
        if(coll.gameObject.tag == "slot") {
            // Each flag is set only when the matching shape on this object touches the same shape
            // on the slot.
            if(boxColl.IsTouching(coll) && coll is BoxCollider2D) {
                if(!collBox) collBox = true;
            }

            if(circleColl.IsTouching(coll) && coll is CircleCollider2D) {
                if(!collCircle) collCircle = true;
            }
        }
    }

    void OnTriggerExit2D(Collider2D coll) {
        if(coll.gameObject.tag == "slot") {
            // isDelete suppresses all reporting, so a removed piece leaving a slot adds no result.
            if(!isDelete) {
                if(coll is BoxCollider2D) {
                    if(collBox) {
                        collBox = false;

                        // A correct piece reports 5 and starts the bad animation on the side
                        // opposite typeValve (0 gives 1, anything else gives 0); a wrong piece
                        // reports 3.
                        if(isCorrect) {
                            mainCamera.GetComponent<StopEngine>().AddRecordResult(5);

                            if(typeValve == 0) {
                                mainCamera.GetComponent<StopEngine>().StartBadAnimation(1);
                            } else {
                                mainCamera.GetComponent<StopEngine>().StartBadAnimation(0);
                            }
                        } else {
                            mainCamera.GetComponent<StopEngine>().AddRecordResult(3);
                        }
                    }
                } else if(coll is CircleCollider2D) {
                    if(collCircle) {
                        collCircle = false;
                    }
                }
            }
        }
    }
}
