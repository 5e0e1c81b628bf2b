using UnityEngine;
using DG.Tweening;

public class IntroButton : MonoBehaviour
{
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {

    }

    public void scaleOut()
    {
        // Shrinks to zero over 0.05 seconds, and the tween is freed when it completes.
        transform.DOScale(0.0f, 0.05f).SetAutoKill(true);
    }
}
