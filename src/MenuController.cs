/*
 * Drives the start, area-select and credits menus: buttons call its public methods to load scenes,
 * and Escape steps back one menu. On start it shows each area's collected-memento count out of
 * that area's total. It then locks the areas whose thresholds the overall memento total has not
 * reached. It keeps the tagged sound controller across scene loads and destroys that object when
 * leaving for the start menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{

    /// <summary>
    /// Each Area button must have children named LevelsComplete, LevelsCompleteSubtitle and
    /// Area&lt;n&gt;Icon, looked up by name in Start. If one is missing, Find returns null and the
    /// GetComponent call after it throws.
    /// </summary>
    public Button Area1;
    public Button Area2;
    public Button Area3;
    public Button Area4;
    public Button Area5;
    private GameObject soundControllerGameObject;
    private SoundController soundController;


    // Start is called before the first frame update
    void Start()
    {
        soundControllerGameObject = GameObject.FindGameObjectWithTag("SoundController");
        soundController = soundControllerGameObject.GetComponent<SoundController>();
        // Marking the sound controller to survive scene loads lets its audio carry on into the
        // area and level scenes. The Destroy calls in Update and BackButton are what remove it.
        DontDestroyOnLoad(soundController);
        int mementos = PlayerPrefs.GetInt("Mementos", 0);
        int area1Mementos = PlayerPrefs.GetInt("Area1Mementos", 0);
        // Each counter reads collected/total, with a fixed total per area: 5, 11, 14, 10 and 10
        // for areas 1 to 5.
        Area1.transform.Find("LevelsComplete").GetComponent<Text>().text = area1Mementos + "/5";

        int area2Mementos = PlayerPrefs.GetInt("Area2Mementos", 0);
        Area2.transform.Find("LevelsComplete").GetComponent<Text>().text = area2Mementos + "/11";

        int area3Mementos = PlayerPrefs.GetInt("Area3Mementos", 0);
        Area3.transform.Find("LevelsComplete").GetComponent<Text>().text = area3Mementos + "/14";

        int area4Mementos = PlayerPrefs.GetInt("Area4Mementos", 0);
        Area4.transform.Find("LevelsComplete").GetComponent<Text>().text = area4Mementos + "/10";

        int area5Mementos = PlayerPrefs.GetInt("Area5Mementos", 0);
        Area5.transform.Find("LevelsComplete").GetComponent<Text>().text = area5Mementos + "/10";


        // Totals of 3, 10, 18 and 25 mementos unlock areas 2 to 5 in turn, and each tier locks
        // every area above it. Example: 12 mementos falls into the third branch, so areas 4 and 5
        // are locked while areas 2 and 3 keep their counters. At 25 or more no branch runs and
        // every area stays interactable.
        if (mementos < 3)
        {
            // A locked area is made non-clickable and its icon is drawn at half alpha. Its counter
            // text is replaced with the unlock requirement and its subtitle is cleared.
            Area2.interactable = false;
            Area2.transform.Find("Area2Icon").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
            Text message = Area2.transform.Find("LevelsComplete").GetComponent<Text>();
            Text submessage = Area2.transform.Find("LevelsCompleteSubtitle").GetComponent<Text>();
            message.text = "Collect 3 Mementos to unlock";
            submessage.text = string.Empty;

            Area3.interactable = false;
            Area3.transform.Find("Area3Icon").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
            Text message2 = Area3.transform.Find("LevelsComplete").GetComponent<Text>();
            Text submessage2 = Area3.transform.Find("LevelsCompleteSubtitle").GetComponent<Text>();
            message2.text = "Collect 10 Mementos to unlock";
            submessage2.text = string.Empty;

            Area4.interactable = false;
            Area4.transform.Find("Area4Icon").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
            Text message3 = Area4.transform.Find("LevelsComplete").GetComponent<Text>();
            Text submessage3 = Area4.transform.Find("LevelsCompleteSubtitle").GetComponent<Text>();
            message3.text = "Collect 18 Mementos to unlock";
            submessage3.text = string.Empty;

            Area5.interactable = false;
            Area5.transform.Find("Area5Icon").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
            Text message4 = Area5.transform.Find("LevelsComplete").GetComponent<Text>();
            Text submessage4 = Area5.transform.Find("LevelsCompleteSubtitle").GetComponent<Text>();
            message4.text = "Collect 25 Mementos to unlock";
            submessage4.text = string.Empty;
        } else if (mementos >= 3 && mementos < 10)
        {
            Area3.interactable = false;
            Area3.transform.Find("Area3Icon").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
            Text message2 = Area3.transform.Find("LevelsComplete").GetComponent<Text>();
            Text submessage2 = Area3.transform.Find("LevelsCompleteSubtitle").GetComponent<Text>();
            message2.text = "Collect 10 Mementos to unlock";
            submessage2.text = string.Empty;

            Area4.interactable = false;
            Area4.transform.Find("Area4Icon").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
            Text message3 = Area4.transform.Find("LevelsComplete").GetComponent<Text>();
            Text submessage3 = Area4.transform.Find("LevelsCompleteSubtitle").GetComponent<Text>();
            message3.text = "Collect 18 Mementos to unlock";
            submessage3.text = string.Empty;

            Area5.interactable = false;
            Area5.transform.Find("Area5Icon").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
            Text message4 = Area5.transform.Find("LevelsComplete").GetComponent<Text>();
            Text submessage4 = Area5.transform.Find("LevelsCompleteSubtitle").GetComponent<Text>();
            message4.text = "Collect 25 Mementos to unlock";
            submessage4.text = string.Empty;
        }
        else if (mementos >= 10 && mementos < 18)
        {
            Area4.interactable = false;
            Area4.transform.Find("Area4Icon").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
            Text message3 = Area4.transform.Find("LevelsComplete").GetComponent<Text>();
            Text submessage3 = Area4.transform.Find("LevelsCompleteSubtitle").GetComponent<Text>();
            message3.text = "Collect 18 Mementos to unlock";
            submessage3.text = string.Empty;

            Area5.interactable = false;
            Area5.transform.Find("Area5Icon").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
            Text message4 = Area5.transform.Find("LevelsComplete").GetComponent<Text>();
            Text submessage4 = Area5.transform.Find("LevelsCompleteSubtitle").GetComponent<Text>();
            message4.text = "Collect 25 Mementos to unlock";
            submessage4.text = string.Empty;
        }
        else if(mementos >= 18 && mementos < 25)
        {
            Area5.interactable = false;
            Area5.transform.Find("Area5Icon").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
            Text message4 = Area5.transform.Find("LevelsComplete").GetComponent<Text>();
            Text submessage4 = Area5.transform.Find("LevelsCompleteSubtitle").GetComponent<Text>();
            message4.text = "Collect 25 Mementos to unlock";
            submessage4.text = string.Empty;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Escape from AreaSelect leaves for the start menu; from any other scene using this
        // controller it returns to AreaSelect.
        if (Input.GetKeyDown("escape"))
        {
            if (SceneManager.GetActiveScene().name.Equals("AreaSelect"))
            {
                // The transition sound is started first, then the persistent sound object is
                // destroyed and the start menu loaded.
                soundController.areaToStartMenu();
                Destroy(soundControllerGameObject);
                SceneManager.LoadScene("StartMenuNEW");
            }
            else
            {
                SceneManager.LoadScene("AreaSelect");
            }
        }
        
    }

    /// <summary>
    /// Loads area selection without any sound change.
    /// </summary>
    public void PlayButton()
    {
        SceneManager.LoadScene("AreaSelect");
    }

    public void BackButton()
    {
        // Credits is treated like AreaSelect here, so Back from either goes to the start menu.
        // Back from any other scene returns to AreaSelect.
        if (SceneManager.GetActiveScene().name.Equals("AreaSelect") || SceneManager.GetActiveScene().name.Equals("Credits"))
        {
            soundController.areaToStartMenu();
            Destroy(soundControllerGameObject);
            SceneManager.LoadScene("StartMenuNEW");
        } else
        {
            SceneManager.LoadScene("AreaSelect");
        }
    }
    
    public void ExitButton()
    {
        Application.Quit();
    }

    /// <summary>
    /// AwakeArea through ChangedArea load the level-select scenes for areas 1 to 5, in that order.
    /// </summary>
    public void AwakeArea()
    {
        SceneManager.LoadScene("AwakeAreaSelect");
    }

    public void EcstaticArea()
    {
        SceneManager.LoadScene("EcstaticAreaSelect");
    }

    public void LostArea()
    {
        SceneManager.LoadScene("LostAreaSelect");
    }

    public void FoundArea()
    {
        SceneManager.LoadScene("FoundAreaSelect");
    }

    public void ChangedArea()
    {
        SceneManager.LoadScene("ChangedAreaSelect");
    }

    public void Credits()
    {
        SceneManager.LoadScene("Credits");
    }

}
