/*
 * Moves the ball from a first floor down to a second floor through this hole. At Start the second
 * floor (Path2's children and objects2) is made translucent and non-collidable. Each frame Update
 * checks whether the ball lies fully inside the hole along its direction of travel. When it does,
 * Update turns off first-floor and hole colliders, turns on second-floor colliders, and starts the
 * Transition coroutine. Transition stops the ball, fades the floors, shrinks and regrows the ball,
 * and restarts it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hole : MonoBehaviour
{
    /// <summary>
    /// Rough length in seconds of the Transition fade, because Transition advances t by
    /// Time.deltaTime / fadeTime each frame.
    /// </summary>
    public float fadeTime;
    /// <summary>
    /// Alpha that the second floor is given at Start, before the ball drops into this hole.
    /// </summary>
    public float secondFloorAlpha;
    public GameObject Path1;
    public GameObject Path2;
    /// <summary>
    /// First-floor objects that fade out and lose their colliders when the ball drops; null entries
    /// are skipped.
    /// </summary>
    public GameObject[] objects1;
    /// <summary>
    /// Second-floor objects that become solid and fully visible after the drop; entries are not
    /// null-checked.
    /// </summary>
    public GameObject[] objects2;
    /// <summary>
    /// The ball must touch both colliders of one pair, left/right when moving horizontally or
    /// up/down when moving vertically, to count as inside the hole.
    /// </summary>
    public Collider2D colliderLeft;
    public Collider2D colliderRight;
    public Collider2D colliderUp;
    public Collider2D colliderDown;
    private GameObject player;
    private ball gameBall;


    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        gameBall = player.GetComponent<ball>();
        // The second floor begins unreachable: no collisions, and drawn at secondFloorAlpha.
        foreach (Transform child in Path2.transform)
        {
            child.transform.gameObject.GetComponent<Collider2D>().enabled = false;
            child.gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, secondFloorAlpha);
        }
        for (int i = 0; i < objects2.Length; i++)
        {
            objects2[i].GetComponent<Collider2D>().enabled = false;
            objects2[i].GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, secondFloorAlpha);
        }
    }

    // Update is called once per frame
    void Update()
    {
        //check if player is in hole
        if ((gameBall.isHorizontal && colliderLeft.IsTouching(player.GetComponent<Collider2D>()) && colliderRight.IsTouching(player.GetComponent<Collider2D>())) || (!gameBall.isHorizontal && colliderUp.IsTouching(player.GetComponent<Collider2D>()) && colliderDown.IsTouching(player.GetComponent<Collider2D>())))
        {
            // The condition above is true only when the ball overlaps both edges across its line
            // of travel, which means it sits over the hole rather than just grazing it.
            Debug.Log("its here");
            //first floor
            foreach (Transform child in Path1.transform)
            {
                child.transform.gameObject.GetComponent<Collider2D>().enabled = false;
            }
            for (int i = 0; i < objects1.Length; i++)
            {
                if (objects1[i] != null)
                {
                    objects1[i].GetComponent<Collider2D>().enabled = false;
                }
                // Another hole on the first floor gets its four detection children deactivated so
                // it can no longer catch the ball; each such object must have children with
                // exactly these names.
                if (objects1[i] != null && objects1[i].tag.Equals("hole"))
                {
                    objects1[i].transform.Find("colliderLeft").gameObject.SetActive(false);
                    objects1[i].transform.Find("colliderRight").gameObject.SetActive(false);
                    objects1[i].transform.Find("colliderUp").gameObject.SetActive(false);
                    objects1[i].transform.Find("colliderDown").gameObject.SetActive(false);
                }
            }
            // Disabling the four detection colliders makes IsTouching false from the next frame
            // on, so Transition starts only once.
            GetComponent<Collider2D>().enabled = false;
            colliderLeft.gameObject.GetComponent<Collider2D>().enabled = false;
            colliderRight.gameObject.GetComponent<Collider2D>().enabled = false;
            colliderUp.gameObject.GetComponent<Collider2D>().enabled = false;
            colliderDown.gameObject.GetComponent<Collider2D>().enabled = false;
            //second floor
            foreach (Transform child in Path2.transform)
            {
                child.transform.gameObject.GetComponent<Collider2D>().enabled = true;
            }
            for (int i = 0; i < objects2.Length; i++)
            {
                objects2[i].GetComponent<Collider2D>().enabled = true;

            }
            // Collider switching happens at once, and the visual change runs over the following
            // frames.
            StartCoroutine(Transition(fadeTime));
        }
    }

    /// <summary>
    /// Runs for about aTime seconds, one loop pass per frame. For example, with aTime = 2 at 60
    /// fps, t grows by about 0.0083 each frame, so the loop takes about 120 frames.
    /// </summary>
    IEnumerator Transition(float aTime)
    {
        // First-floor alpha goes from alpha1 to aValue (1 to 0.2). Second-floor alpha goes from
        // alpha2 to bValue (0.7 to 1).
        float aValue = 0.2f;
        float bValue = 1;
        float alpha1 = 1;
        float alpha2 = 0.7f;

        player.gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);
        // The ball is stopped for the whole fade and restarted only after the loop ends.
        gameBall.stopMoving();
        for (float t = 0f; t < 1; t += Time.deltaTime / aTime)
        {

            float speed = 1.0f;
            float step = speed * Time.deltaTime;

            // Pulls the ball toward the hole's centre at 1 unit per second while the fade runs.
            player.transform.position = Vector2.MoveTowards(player.transform.position, transform.position, step);

            Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha1, aValue, t));
            Color newColor2 = new Color(1, 1, 1, Mathf.Lerp(alpha2, bValue, t));
            foreach (Transform child in Path1.transform)
            {
                child.gameObject.GetComponent<SpriteRenderer>().material.color = newColor;
            }
            for (int i = 0; i < objects1.Length; i++)
            {
                if (objects1[i] != null)
                {
                    objects1[i].GetComponent<SpriteRenderer>().material.color = newColor;
                }
            }
            Color currentColor = player.gameObject.GetComponent<SpriteRenderer>().material.color;
            if (t < 0.4f && currentColor.r > 0.6f)
            {
                player.gameObject.transform.localScale -= new Vector3(0.005f, 0.005f, 0);
                player.gameObject.GetComponent<SpriteRenderer>().material.color = new Color(
                    currentColor.r - 0.1f,
                    currentColor.g - 0.1f,
                    currentColor.b - 0.1f,
                    1
                    );

            }
            else if (t >= 0.4f)
            {
                // After 40%, the ball grows and lightens again until its x scale reaches 0.6.
                if (player.gameObject.transform.localScale.x < 0.6)
                {
                    player.gameObject.transform.localScale += new Vector3(0.005f, 0.005f, 0);
                    player.gameObject.GetComponent<SpriteRenderer>().material.color = new Color(
                        currentColor.r + 0.1f,
                        currentColor.g + 0.1f,
                        currentColor.b + 0.1f,
                        1
                        );
                }
            }


            // The hole's own sprite fades together with the first floor.
            GetComponent<SpriteRenderer>().material.color = newColor;
            foreach (Transform child in Path2.transform)
            {
                child.gameObject.GetComponent<SpriteRenderer>().material.color = newColor2;
            }
            for (int i = 0; i < objects2.Length; i++)
            {
                objects2[i].GetComponent<SpriteRenderer>().material.color = newColor2;
            }
            yield return null;
        }
        // Floor components on the second floor are enabled only once the fade is complete.
        foreach (Transform child in Path2.transform)
        {
            child.transform.gameObject.GetComponent<Floor>().enabled = true;
        }
        // Scale is forced to 0.6 at the end, whatever the per-frame steps left it at.
        player.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        gameBall.startMoving();

    }
}
