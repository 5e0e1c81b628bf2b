/*
 * Resets a row of four slot and cartoon sprites between questions. fadeOut fades all eight sprites
 * out, clears each slot's setPiece, and dims and locks the Button's CanvasGroup. When that fade
 * ends it calls nextQuestion, which restores slot alpha, slides the slots back in and fades the
 * cartoons in again after InitSlot.
 */
using UnityEngine;
using DG.Tweening;

public class DreamButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void nextQuestion()
    {
        for (int i = 1; i <= 4; i++)
        {
            GameObject obj = GameObject.Find("Slot_T1_" + i);
            obj.GetComponent<SpriteRenderer>().material.color += new Color(0, 0, 0, 1);
            // From() makes 8.2 the start value, so each slot tweens from local x 8.2 back to its
            // current x. The delays are 0.25, 0.35, 0.45 and 0.55 s for i = 1..4, so the slots
            // arrive one after another.
            obj.GetComponent<Transform>().DOLocalMoveX(8.2f, 0.25f).From().SetDelay(0.1f * (i - 1) + 0.25f).SetEase(Ease.OutBack);

            GameObject cobj = GameObject.Find("Cartoon_T1_" + i);
            cobj.GetComponent<MovePiece>().InitSlot();
            cobj.GetComponent<SpriteRenderer>().material.DOFade(1f, 0.5f).SetEase(Ease.OutBack).SetDelay(0.25f);
        }
    }

    public void fadeOut()
    { 
        for (int i = 1; i <= 4; i++)
        {
            GameObject obj = GameObject.Find("Slot_T1_" + i);
            obj.GetComponent<SpriteRenderer>().material.DOFade(0f, 0.25f);
            obj.GetComponent<SlotPiece>().setPiece = 0;
            GameObject cobj = GameObject.Find("Cartoon_T1_" + i);
            cobj.GetComponent<SpriteRenderer>().material.DOFade(0f, 0.25f);
        }

        GameObject button = GameObject.Find("Button");
        // nextQuestion runs only after the 0.25 s button fade completes, so the slots and cartoons
        // are already faded out before they are restored.
        button.GetComponent<CanvasGroup>().DOFade(0.2f, 0.25f).OnComplete(() => nextQuestion());
        button.GetComponent<CanvasGroup>().interactable = false;
    }
}
