/*
 * A start menu with a two-entry cursor, moved with the up and down keys and shown through the
 * animator's "position" integer. Enter on entry 1 loads the first level. The number keys 2, 3 and
 * 4 jump straight to a later area and switch its music first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartMenu : MonoBehaviour {

    public SoundController soundController;
    public Animator thisAnimator;
    /// <summary>
    /// Cursor index, kept between 1 and 2 by the key checks below.
    /// </summary>
    int position;

    // Use this for initialization
    void Start () {
        position = 1;
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown("down") && position < 2)
        {
            position += 1;
            thisAnimator.SetInteger("position", position);
        }

        if (Input.GetKeyDown("up") && position > 1)
        {
            position -= 1;
            thisAnimator.SetInteger("position", position);
        }

        // Enter does nothing on entry 2, and loading FirstSteps leaves the menu music unchanged.
        if (Input.GetKeyDown("return") && position == 1)
        {
            SceneManager.LoadScene("FirstSteps");
        }

        // The area's music is switched before the scene loads, so the persistent SoundController
        // already plays the right track.
        if (Input.GetKeyDown("2"))
        {
            soundController.menuToArea2();
            SceneManager.LoadScene("FirstReverse");
        }

        if (Input.GetKeyDown("3"))
        {
            soundController.menuToArea3();
            SceneManager.LoadScene("Gated");
        }

        if (Input.GetKeyDown("4"))
        {
            soundController.menuToArea4();
            SceneManager.LoadScene("RabbitHole");
        }
    }
}
