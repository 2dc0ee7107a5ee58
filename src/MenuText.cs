using UnityEngine;
using UnityEngine.UI;

public class MenuText : MonoBehaviour
{
    public Text thisText;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Hover handlers for menu labels, hooked up through UI events.
    /// </summary>
    public void changeColorWhite()
    {
        thisText.color = Color.white;
    }

    public void changeColorBlack()
    {
        thisText.color = Color.black;
    }
}
