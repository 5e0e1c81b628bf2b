using UnityEngine;
using UnityEngine.UI;

public class HardepTextButton : MonoBehaviour
{
    private Text textButton;
    private CanvasGroup canvasGroup;

    // Start is called before the first frame update
    void Start()
    {
        // Takes the first Text on this object or its children. SetText and SetEnable rely on Start
        // having run.
        textButton = GetComponentInChildren<Text>();
        canvasGroup = GetComponent<CanvasGroup>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetText(string text)
    {
        textButton.text = text;
    }

    public void SetEnable(bool isEnable)
    {
        canvasGroup.interactable = isEnable;
    }
}
