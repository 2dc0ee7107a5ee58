/*
 * Returns from a level to its area-select scene, either when Escape is pressed or when goBack is
 * called. Before loading that scene it asks the persistent SoundController to switch from that
 * area's music to the menu music.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour
{

    /// <summary>
    /// Chooses both the area-select scene and the music switch. Valid values are 1 to 5; any other
    /// value makes Escape and goBack do nothing.
    /// </summary>
    public int levelArea;
    private GameObject soundControllerObject;
    private SoundController soundController;
    private GameObject thisEndObject;
    private End thisEnd;

    // Use this for initialization
    void Start()
    {
        // Requires an object tagged SoundController to exist when this level starts.
        soundControllerObject = GameObject.FindGameObjectWithTag("SoundController");
        soundController = soundControllerObject.GetComponent<SoundController>();
    }

    // Update is called once per frame
    void Update()
    {
        //keycode for menu if !!esc!! is pressed
        if (Input.GetKeyDown("escape"))
        {
            if (levelArea == 1)
            {
                soundController.area1ToMenu();
                SceneManager.LoadScene("AwakeAreaSelect");
            }

            if (levelArea == 2)
            {
                soundController.area2ToMenu();
                SceneManager.LoadScene("EcstaticAreaSelect");
            }
            if (levelArea == 3)
            {
                soundController.area3ToMenu();
                SceneManager.LoadScene("LostAreaSelect");
            }
            if (levelArea == 4)
            {
                soundController.area4ToMenu();
                SceneManager.LoadScene("FoundAreaSelect");
            }
            if (levelArea == 5)
            {
                soundController.area5ToMenu();
                SceneManager.LoadScene("ChangedAreaSelect");
            }
        }

    }

    /// <summary>
    /// Does the same as the Escape branch of Update and is public so other code can call it.
    /// </summary>
    public void goBack()
    {
        if (levelArea == 1)
        {
            soundController.area1ToMenu();
            SceneManager.LoadScene("AwakeAreaSelect");
        }

        if (levelArea == 2)
        {
            soundController.area2ToMenu();
            SceneManager.LoadScene("EcstaticAreaSelect");
        }
        if (levelArea == 3)
        {
            soundController.area3ToMenu();
            SceneManager.LoadScene("LostAreaSelect");
        }
        if (levelArea == 4)
        {
            soundController.area4ToMenu();
            SceneManager.LoadScene("FoundAreaSelect");
        }
        if (levelArea == 5)
        {
            soundController.area5ToMenu();
            SceneManager.LoadScene("ChangedAreaSelect");
        }


    }

}
