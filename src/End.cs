/*
 * Finishes a level when the player-tagged object enters this trigger. It halts the ball, drifts it
 * onto this object's position, and after a short pause records progress in PlayerPrefs and loads
 * the next scene. Start caches the ball, the level controller and the optional sound controller
 * that the end sequence uses. GoldGot sets the flag that decides whether this run earns a memento.
 * For the last level of each area, the memento total decides whether play moves on to the next
 * area or returns to area selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class End : MonoBehaviour
{
    /// <summary>
    /// Prefix for this level's PlayerPrefs keys, such as level + "Finished". It is also matched
    /// against the area-closing level names in endWait.
    /// </summary>
    public string level;
    public string nextLevel;
     private bool gotGold;
    private GameObject playerObject;
    private ball gameBall;
    private GameObject soundControllerObject;
    private SoundController soundController;
    /// <summary>
    /// Set once the end sequence starts; from then on Update pulls the player toward this object
    /// every frame.
    /// </summary>
    private bool arrivedEnd;
    private GameObject levelControllerObject;
    private LevelController levelController;

    
    // Start is called before the first frame update
    void Start()
    {
        gotGold = false;
        playerObject = GameObject.FindGameObjectWithTag("Player");
        gameBall = playerObject.GetComponent<ball>();
        levelControllerObject = GameObject.FindGameObjectWithTag("levelController");
        levelController = levelControllerObject.GetComponent<LevelController>();
        // The sound controller is optional here. When none is tagged, soundController stays null
        // and every sound call in endWait is skipped.
        if (GameObject.FindGameObjectWithTag("SoundController") != null)
        {
            soundControllerObject = GameObject.FindGameObjectWithTag("SoundController");
            soundController = soundControllerObject.GetComponent<SoundController>();
        }
        

    }

    // Update is called once per frame
    void Update()
    {
        if (arrivedEnd)
        {
            float maxSpeed = 1f;
            // The step caps movement at 1 unit per second, so the ball slides onto this position
            // rather than snapping to it.
            float step = maxSpeed * Time.deltaTime;
            playerObject.transform.position = Vector2.MoveTowards(playerObject.transform.position, transform.position, step);
        }

    }

    /// <summary>
    /// Each entry by the player starts its own endWait coroutine.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            StartCoroutine(endWait(other));
        }
    }

    public void GoldGot()
    {
        gotGold = true;
    }

    IEnumerator endWait(Collider2D other)
    {
        
        // The ball is stopped before the 0.8 second wait so its own movement cannot carry it away
        // while Update draws it in.
        gameBall.stopMoving();
        arrivedEnd = true;
        yield return new WaitForSeconds(0.8f);
        if (other.tag == "Player")
        {
            // levelMenuButtonController reads this Finished key to unlock the level whose
            // previousLevelName is this one.
            PlayerPrefs.SetInt(level + "Finished", 1);
            // The Complete key guards the counters, so replaying a level already finished with
            // gold adds nothing. Example: on the first gold run with a total of 4 Mementos, the
            // total rises to 5 and the matching Area<n>Mementos key also goes up by 1.
            if (gotGold && PlayerPrefs.GetInt(level + "Complete", 0) == 0)
            {
                PlayerPrefs.SetInt(level + "Complete", 1);
                PlayerPrefs.SetInt("Mementos", PlayerPrefs.GetInt("Mementos", 0) + 1);
                PlayerPrefs.SetInt("Area" + levelController.levelArea + "Mementos", PlayerPrefs.GetInt("Area" + levelController.levelArea + "Mementos", 0) + 1);
            }

            // Area-closing levels check the running total against the same thresholds
            // MenuController uses to unlock areas. Here it must be more than 2 (at least 3); Lost
            // needs more than 9 (at least 10), PerfectMess 18 and BuildUp 25. Short of the
            // threshold, the player goes back to AreaSelect.
            if (level == "DownDown")
            {

                if (PlayerPrefs.GetInt("Mementos", 0) > 2)
                {

                    Debug.Log("GOOD MEMENTOS");
                    if (soundController != null)
                    {
                        soundController.area1To2();
                    }
                    SceneManager.LoadScene(nextLevel);
                }
                else
                {
                    Debug.Log("BAD MEMENTOS");
                    if (soundController != null)
                    {
                        soundController.area1ToMenu();
                    }
                    SceneManager.LoadScene("AreaSelect");
                }
            }
            else if (level == "Lost")
            {
                if (PlayerPrefs.GetInt("Mementos", 0) > 9)
                {
                    if (soundController != null)
                    {
                        soundController.area2To3();
                    }
                    SceneManager.LoadScene(nextLevel);
                }
                else
                {
                    if (soundController != null)
                    {
                        soundController.area2ToMenu();
                    }
                    SceneManager.LoadScene("AreaSelect");
                }
            }
            else if (level.Equals("PerfectMess"))
            {
                if (PlayerPrefs.GetInt("Mementos", 0) >= 18)
                {
                    if (soundController != null)
                    {
                        soundController.area3To4();
                    }
                    SceneManager.LoadScene(nextLevel);
                }
                else
                {
                    if (soundController != null)
                    {
                        soundController.area3ToMenu();
                    }
                    SceneManager.LoadScene("AreaSelect");
                }
            }
            else if (level.Equals("BuildUp"))
            {
                if (PlayerPrefs.GetInt("Mementos", 0) >= 25)
                {
                    if (soundController != null)
                    {
                        soundController.area4To5();
                    }
                    SceneManager.LoadScene(nextLevel);
                }
                else
                {
                    if (soundController != null)
                    {
                        soundController.area4ToMenu();
                    }
                    SceneManager.LoadScene("AreaSelect");
                }
            }
            else if (level.Equals("Finally"))
            {
                // The final level always loads nextLevel, paired with the area-five-to-menu sound
                // change.
                if (soundController != null)
                {
                    soundController.area5ToMenu();
                }
                SceneManager.LoadScene(nextLevel);
            }
            else
            {
                // Any other level loads nextLevel with no sound change.
                SceneManager.LoadScene(nextLevel);
            }

        }
    }
    public string getLevelName()
    {
        return level;
    }
}
