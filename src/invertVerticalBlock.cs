/*
 * Works like the horizontal block but calls invertVertical on the ball: it flips the ball's
 * vertical control when the player enters and plays a flash, after passing its area number to the
 * animator at Start.
 */
using UnityEngine;

public class invertVerticalBlock : MonoBehaviour
{

    public int area;
    public Animator thisAnimator;
    private GameObject playerObject;
    private ball ballPlayer;

    // Use this for initialization
    void Start()
    {
        playerObject = GameObject.FindGameObjectWithTag("Player");
        ballPlayer = playerObject.GetComponent<ball>();

        // Areas outside 1 to 4 set nothing, so the animator keeps its default "area" value.
        switch (area)
        {
            case 1:
                thisAnimator.SetInteger("area", 1);
                break;

            case 2:
                thisAnimator.SetInteger("area", 2);
                break;

            case 3:
                thisAnimator.SetInteger("area", 3);
                break;

            case 4:
                thisAnimator.SetInteger("area", 4);
                break;
        }


    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Triggers only for objects tagged Player; the ball reference is cached at Start from the
    /// object with that tag.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            ballPlayer.invertVertical();
            thisAnimator.SetTrigger("flash");
        }
    }


}
