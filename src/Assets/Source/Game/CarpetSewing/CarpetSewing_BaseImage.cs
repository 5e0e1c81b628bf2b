/*
 * Shows a per-stage sprite and fades its alpha with DOTween to 1 or 0 over one second; all three
 * calls use the SpriteRenderer cached in Awake, so Awake must run first.
 */
using DG.Tweening;
using UnityEngine;

public class CarpetSewing_BaseImage : MonoBehaviour
{
    public Sprite[] sprImage;

    SpriteRenderer spriteRenderer;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void SetSprImage(int stage)
    {
        if (stage < sprImage.Length)
        {
            spriteRenderer.sprite = sprImage[stage];
        }
    }

    public void FadeIn()
    {
        spriteRenderer.DOFade(1, 1).SetEase(Ease.InSine).SetAutoKill();
    }

    public void FadeOut()
    {
        spriteRenderer.DOFade(0, 1).SetEase(Ease.InSine).SetAutoKill();
    }
}
