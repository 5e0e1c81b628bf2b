using UnityEngine;

public class Bridge_Cartoon : MonoBehaviour
{
    public GameObject[] objCut;
    public int cutNumber = 2;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Sets every cut to the same sprite index. cutNumber must not exceed the length of objCut.
    /// </summary>
    public void InitCartoonImage(int index)
    {
        
        for (int i=0; i< cutNumber; i++)
        {
            objCut[i].GetComponent<Bridge_Image>().setSprBridge(index);
        }
    }
}
