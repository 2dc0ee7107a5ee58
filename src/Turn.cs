/*
 * A turning tile that redirects the ball once the ball sits squarely on it. Update checks whether
 * the ball overlaps both detection colliders across its travel direction, then calls a turn on the
 * ball that depends on the tile's z rotation. The trigger events turn the ball's turning off on
 * entry and back on on exit, and play the turning animation meanwhile.
 */
using UnityEngine;

public class Turn : MonoBehaviour
{
    /// <summary>
    /// Detection colliders, paired the same way as in Hole; changeCollider can swap them at
    /// runtime.
    /// </summary>
    public Collider2D colliderLeft;
    public Collider2D colliderRight;
    public Collider2D colliderUp;
    public Collider2D colliderDown;
    public Animator thisAnimator;
    private GameObject player;
    private ball gameBall;


    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        gameBall = player.GetComponent<ball>();
    }

    // Update is called once per frame
    void Update()
    {
        //check if player is in turn
        if ((gameBall.isHorizontal && colliderLeft.IsTouching(player.GetComponent<Collider2D>()) && colliderRight.IsTouching(player.GetComponent<Collider2D>())) || (!gameBall.isHorizontal && colliderUp.IsTouching(player.GetComponent<Collider2D>()) && colliderDown.IsTouching(player.GetComponent<Collider2D>())))
        {
            // This runs every frame while the ball stays centred, so the turn call repeats until
            // the ball leaves the tile.
            Debug.Log("turn here");
            // eulerAngles.z is rounded to whole degrees, as it can read back slightly off.
            int angle = Mathf.RoundToInt(transform.eulerAngles.z) % 360;
            // 0 degrees turns down, 90 right, 180 up, and any other angle, such as 270, turns
            // left.
            if (angle == 0)
            {
                Debug.Log("Turn DOWN");
                gameBall.turnDown();
            }
            else if (angle == 90)
            {
                Debug.Log("Turn Right");
                gameBall.turnRight();
            }
            else if (angle == 180)
            {
                Debug.Log("Turn UP");
                gameBall.turnUp();
            }
            else
            {
                gameBall.turnLeft();
            }
        }
    }

    /// <summary>
    /// Reacts to any collider that enters the trigger, not only the player.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        gameBall.disableTurning();
        thisAnimator.SetBool("turning", true);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        gameBall.enableTurning();
        thisAnimator.SetBool("turning", false);
    }

    /// <summary>
    /// Matching is case-sensitive: "Up", "Down" and "Right" are recognised, and any other string,
    /// including "Left", replaces colliderLeft.
    /// </summary>
    public void changeCollider(string direction, Collider2D collider)
    {
        if (direction.Equals("Up"))
        {
            colliderUp = collider;
        }
        else if (direction.Equals("Down"))
        {
            colliderDown = collider;
        }
        else if (direction.Equals("Right"))
        {
            colliderRight = collider;
        }
        else
        {
            colliderLeft = collider;
        }
    }

}
