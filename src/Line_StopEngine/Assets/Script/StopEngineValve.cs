/*
 * Turns the valve 90 degrees per StartRotateValve call in the sign of direction, over half a
 * second; with direction 1 the angle goes 90, 180, 270, then wraps to 0.
 */
using UnityEngine;
using DG.Tweening;

public class StopEngineValve : MonoBehaviour {
    public int direction = 1;

    float angle, moveAngle = 90;
    
	void Start () {
		
	}
	
	void Update () {
	    	
	}

    public void StartRotateValve() {
        angle += (moveAngle * direction);

        if(direction == -1) {
            if(angle <= 360*direction) {
                angle = 0;
            }
        } else if(direction == 1) {
            if(angle >= 360 * direction) {
                angle = 0;
            }
        }

        transform.DOLocalRotate(new Vector3(0,0,angle),.5f);
    }
}
