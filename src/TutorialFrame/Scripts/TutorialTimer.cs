using UnityEngine;
using DG.Tweening;

public class TutorialTimer : MonoBehaviour {
    // TutorialStart.cs 처럼 시간을 표시하지 않을뿐, 내부적으로 동일함.
    // 시간 안에 튜토리얼을 진행하지 않으면 팝업을 띄운다.
    static float maxTime = 10;
    float currentTime;
    bool isTimer;

	// Update is called once per frame
	void Update () {
	    if(isTimer) {
            if(currentTime <= 0) {
                StopTimer();

                gameObject.SendMessage("PopupCloseEnableButton", false);
                DOTween.Play("CommonPopup_FadeIn");
                DOTween.Restart("CommonPopup_FadeIn");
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

    public void StopTimer()
    {
        isTimer = false;
    }
}
