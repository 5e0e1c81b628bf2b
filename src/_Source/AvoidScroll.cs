/*
 * Scrolls the main texture vertically over time, moving one full texture repeat every 8 seconds.
 */
using UnityEngine;

public class AvoidScroll : MonoBehaviour
{
    MeshRenderer rend;
    private float offset;

    void Start ()
    {
        rend = GetComponent<MeshRenderer>();
    }

    void Update()
    {
        offset = Time.time / 8.0f;

        rend.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
    }
}
