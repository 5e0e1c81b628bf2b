/*
 * Holds a slot's number and its placed piece's number, which checkCorrect reads as 0 while empty,
 * and fades its sprite.
 */
using DG.Tweening;
using UnityEngine;

public class CarpetSewing_Slot : MonoBehaviour
{
	public int slotNumber;
    public int setPiece;

    SpriteRenderer spriteRenderer;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.DOFade(0, 0).SetAutoKill();
    }

    void Update()
    {
        
    }

    public void FadeIn()
    {
        spriteRenderer.DOFade(1, 1).SetEase(Ease.InSine).SetAutoKill();
    }

    public void FadeOut()
    {
        // Filled slots, set to sortingOrder 0 by their piece, vanish at once.
        if (spriteRenderer.sortingOrder != 0)
        {
            spriteRenderer.DOFade(0, 1).SetEase(Ease.InSine).SetAutoKill();
        }
        else
        {
            spriteRenderer.DOFade(0, 0).SetAutoKill();
        }
    }
}
