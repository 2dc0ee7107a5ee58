using UnityEngine;

public class linkButton : MonoBehaviour
{
    public string url;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Meant to be wired to a UI button event; opens the configured url with the platform's default
    /// handler.
    /// </summary>
    public void openURL()
    {
        Application.OpenURL(url);
    }
}
