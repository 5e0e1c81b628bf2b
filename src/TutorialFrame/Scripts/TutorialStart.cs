using UnityEngine;
using DG.Tweening;

public class TutorialStart : MonoBehaviour {
    // TitleTimeBar.cs 처럼 시간을 표시하지 않을뿐, 내부적으로 동일함.
    static float maxTime = 5;
    float currentTime;
    bool isTimer;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	    // After 5 s, plays the fade-out tween by id. It fires once per StartTimer because isTimer
	    // is cleared first.
	    if(isTimer) {
            if(currentTime <= 0) {
                isTimer = false;
                DOTween.Play("Tutorial_Start_FadeOut");
            } else {
                currentTime -= Time.deltaTime;
            }
        }
	}

    public void StartTimer()
    {
        currentTime = maxTime;
        isTimer = true;
    }
}
