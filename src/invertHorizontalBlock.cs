/*
 * A block that flips the ball's horizontal control each time the player enters it, and plays a
 * flash animation. At Start it passes its area number to the animator.
 */
using UnityEngine;

public class invertHorizontalBlock : MonoBehaviour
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

        // Only areas 1 to 4 are passed on; any other value leaves the animator's "area" at its
        // default.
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

    /// <summary>
    /// Every entry toggles again, so passing through twice cancels the effect, assuming
    /// invertHorizontal flips a state.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            ballPlayer.invertHorizontal();
            thisAnimator.SetTrigger("flash");
        }
    }



}
