/*
 * Drives one level button on an area's level-select screen. It unlocks the button from the
 * previous level's Finished key and shows the memento marker from this level's Complete key. On
 * click it plays the area's transition sound and loads the level. While any arrow key is held, it
 * moves UI selection to the object tagged Empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class levelMenuButtonController : MonoBehaviour
{
    public string previousLevelName;
    public string levelName;
    public int area; // Should be 1 for Awake, 2 for Ecstatic, 3 for Lost, 4 for Found, 5 for Changed.
    private GameObject soundControllerObject;
    private SoundController soundController;
    private GameObject eventSystemObject;
    private EventSystem thisEventSystem;
    private GameObject emptyObject;
    
    // Start is called before the first frame update
    void Start()
    {
        soundControllerObject = GameObject.FindGameObjectWithTag("SoundController");
        soundController = soundControllerObject.GetComponent<SoundController>();
        eventSystemObject = GameObject.FindGameObjectWithTag("EventSystem");
        thisEventSystem = eventSystemObject.GetComponent<EventSystem>();
        emptyObject = GameObject.FindGameObjectWithTag("Empty");
        Button button = GetComponent<Button>();
        button.onClick.AddListener(TaskOnClick);
        // None marks an area's first level, which keeps whatever interactable state the button
        // already has.
        if (!previousLevelName.Equals("None"))
        {
            // Any stored value other than 0 unlocks the button; End writes 1 when the previous
            // level is finished.
            if (PlayerPrefs.GetInt(previousLevelName + "Finished", 0) == 0)
            {
                button.interactable = false;
                Debug.Log("disabled");
            }
            else
            {
                button.interactable = true;
            }
        }
        else
        {
            Debug.Log("first level");
        }

        // End sets this key the first time the level is finished with gold.
        if (PlayerPrefs.GetInt(levelName + "Complete", 0) == 1)
        {
            transform.Find("mementoFull").gameObject.SetActive(true);
        }
    }


    void TaskOnClick()
    {
        Debug.Log("clicked");
        // An area outside 1 to 5 plays no transition but still loads the level.
        switch(area)
        {
            case 1:
                soundController.menuToArea1();
                break;
            case 2:
                soundController.menuToArea2();
                break;
            case 3:
                soundController.menuToArea3();
                break;
            case 4:
                soundController.menuToArea4();
                break;
            case 5:
                soundController.menuToArea5();
                break;

        }
        SceneManager.LoadScene(levelName);
    }
    void FixedUpdate()
    {
        // Each physics step with an arrow key held resets the selection to the Empty object,
        // keeping selection off the buttons.
        if(Input.GetKey("up"))
        {
            thisEventSystem.SetSelectedGameObject(emptyObject);
        }
        if(Input.GetKey("down"))
        {
            thisEventSystem.SetSelectedGameObject(emptyObject);
        }
        if(Input.GetKey("left"))
        {
            thisEventSystem.SetSelectedGameObject(emptyObject);
        }
        if(Input.GetKey("right"))
        {
            thisEventSystem.SetSelectedGameObject(emptyObject);
        }
    }
}
