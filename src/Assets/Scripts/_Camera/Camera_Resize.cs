using UnityEngine;

/// <summary>
/// Has no behaviour; every hook is empty.
/// </summary>
public class Camera_Resize : MonoBehaviour
{
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
