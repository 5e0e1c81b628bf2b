/*
 * Drives a shrinking countdown bar and a rotating watch hand, then sends "timerOver" by
 * SendMessage to the object named Main Camera when time runs out. Callers set the duration with
 * setTargetTimer, start it with StartTimer, and may pause with StopTimer and continue with
 * ResumeTimer.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TitleTimeBar : MonoBehaviour {
    public float targetTime;
    public GameObject watchHand;

    GameObject mainCamera;
    Transform transformWatchHand;
    float angleWatchHand;
    float currentTime, maxTime;
    bool isTimer;

    void Start()
    {
        transformWatchHand = watchHand.GetComponent<SpriteRenderer>().transform;
        mainCamera = GameObject.Find("Main Camera");
    }
	
	void Update () {
	    if(isTimer) {
            if(currentTime <= 0) {
                transform.localScale = new Vector3(0, 100, 100);
                StopTimer();

                if(mainCamera) {
                    mainCamera.SendMessage("timerOver");
                }
            } else {
                // The remaining share becomes a 0 to 100 x-scale; e.g. 15 of 30 seconds left gives
                // 50.
                float tNum = (currentTime / maxTime) * 100;

                if (tNum > 100)
                    tNum = 100;
                transform.localScale = new Vector3(tNum, 100, 100);

                currentTime -= Time.deltaTime;

                // The hand turns a fixed 0.1 degrees per frame, so its speed depends on the frame
                // rate and not on the remaining time.
                angleWatchHand -= .1f;

                if (angleWatchHand <= -360)
                    angleWatchHand = 0;

                transformWatchHand.localRotation = Quaternion.Euler(0, 0, angleWatchHand);
            }
        }
	}

    public int getCurrentTime() {
        // The cast truncates, so 4.9 seconds left reads as 4.
        return (int)currentTime;
    }

    public void setTargetTimer(float time) {
        targetTime = time;

        Debug.Log(string.Format("setTargetTimer: {0}", targetTime));
    }
    public void StartTimer()
    {
        maxTime = targetTime;
        currentTime = targetTime;
        transform.localScale = new Vector3(100, 100, 100);

        angleWatchHand = 0;
        transformWatchHand.localRotation = Quaternion.Euler(0, 0, angleWatchHand);

        isTimer = true;
    }

    /// <summary>
    /// This resets currentTime and the visuals but leaves isTimer and maxTime as they are.
    /// </summary>
    public void InitTimer() {
        currentTime = targetTime;
        transform.localScale = new Vector3(100, 100, 100);
        transformWatchHand.localRotation = Quaternion.Euler(0, 0, 0);
    }

    public void StopTimer()
    {
        isTimer = false;
    }

    public void ResumeTimer() {
        isTimer = true;
    }
}
