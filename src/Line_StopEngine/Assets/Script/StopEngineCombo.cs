/*
 * Counts consecutive successes and drives the tweens on the combo number. comboCount starts at -1,
 * so the first AddComboCount shows 0 with no tween, the second fades in at 1 and later ones
 * bounce. ResetComboCount fades out only if the count was above 0, then returns to -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class StopEngineCombo : MonoBehaviour {
    public GameObject objComboNumber;

    Text textComboCount;
    int comboCount = -1;

	void Start () {
        textComboCount = objComboNumber.GetComponent<Text>();
	}
	
	void Update () {
	    	
	}

    public void AddComboCount() {
        if(comboCount == 0) {
            DG.Tweening.DOTween.Play("ComboFadeIn");
            DG.Tweening.DOTween.Restart("ComboFadeIn");
        } else if(comboCount > 0) {
            DG.Tweening.DOTween.Play("ComboBounce");
            DG.Tweening.DOTween.Restart("ComboBounce");
        }

        comboCount++;
        textComboCount.text = "" + comboCount;
    }

    public void ResetComboCount() {
        if(comboCount > 0) {
            DG.Tweening.DOTween.Play("ComboFadeOut");
            DG.Tweening.DOTween.Restart("ComboFadeOut");
        }

        comboCount = -1;
    }
}
