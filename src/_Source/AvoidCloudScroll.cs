/*
 * Scrolls the main texture vertically over time, moving one full texture repeat every 11 seconds.
 */
using UnityEngine;

public class AvoidCloudScroll : MonoBehaviour
{
    MeshRenderer rend;
    private float offset;

    void Start ()
    {
        rend = GetComponent<MeshRenderer>();
    }

    void Update()
    {
        offset = Time.time / 11.0f;

        rend.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
    }
}
