using UnityEngine;

/// <summary>
/// Remembers where the fireball starts so it can be put back after each stage.
/// </summary>
public class AVoidFireballObj : MonoBehaviour
{
    Vector3 basePosition;

    void Start ()
    {
        // Captured once at start so InitFireball always returns to this spot.
        basePosition = transform.position;
    }

    // 게임이 끝난 후 화염구 시작 위치로 초기화 시키는 함수
    public void InitFireball()
    {
        transform.position = basePosition;
    }

    void Update ()
    {
        
    }
}
