using UnityEngine;

public class HardepQuestionBoard : MonoBehaviour
{
    public Sprite[] sprBoard;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// An out-of-range type leaves the current sprite. Type 0 is the board used for text stages.
    /// </summary>
    public void SetBoardImage(int type)
    {
        if(type < sprBoard.Length)
        {
            this.GetComponent<SpriteRenderer>().sprite = sprBoard[type];
        }
    }

}
