/*
 * Chooses a floor tile's sprite from the walls around it, once, at Start. It casts a short ray out
 * of each side of the tile and treats a side with no hit as open. Exactly one open side selects a
 * dead-end state ("Down", "Left", "Right" or "Up"). Two open sides that meet at a corner select a
 * corner state such as "DownLeft". Other layouts set no flag.
 */
using UnityEngine;

public class floor1 : MonoBehaviour
{
    public Animator thisAnimator;
    // Use this for initialization
    void Start()
    {
        // Each ray starts 0.22 units from the tile's centre and reaches 0.1 units outward, and
        // only colliders on layer 8 count as hits. A null collider therefore means the side is
        // open.
        RaycastHit2D rightLeftWall = Physics2D.Raycast(new Vector2(transform.position.x + 0.22f, transform.position.y), Vector2.right, 0.1f, 1 << 8);
        RaycastHit2D downUpWall = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y - 0.22f), Vector2.down, 0.1f, 1 << 8);
        RaycastHit2D leftRightWall = Physics2D.Raycast(new Vector2(transform.position.x - 0.22f, transform.position.y), Vector2.left, 0.1f, 1 << 8);
        RaycastHit2D upDownWall = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.22f), Vector2.up, 0.1f, 1 << 8);
        //Down
        if (downUpWall.collider == null && rightLeftWall.collider != null && leftRightWall.collider != null && upDownWall.collider != null)
        {
            thisAnimator.SetBool("Down", true);
        }

        //left
        else if (leftRightWall.collider == null && downUpWall.collider != null && rightLeftWall.collider != null && upDownWall.collider != null)
        {
            thisAnimator.SetBool("Left", true);
        }

        //Right
        else if (rightLeftWall.collider == null && leftRightWall.collider != null && downUpWall.collider != null && upDownWall.collider != null)
        {
            thisAnimator.SetBool("Right", true);
        }

        //Up
        else if (upDownWall.collider == null && leftRightWall.collider != null && downUpWall.collider != null && rightLeftWall.collider != null)
        {
            thisAnimator.SetBool("Up", true);
        }

        //DownLeft
        else if (downUpWall.collider == null && leftRightWall.collider == null && upDownWall.collider != null && rightLeftWall.collider != null)
        {
            thisAnimator.SetBool("DownLeft", true);
        }

        //DownRight
        else if (downUpWall.collider == null && rightLeftWall.collider == null && upDownWall.collider != null && leftRightWall.collider != null)
        {
            thisAnimator.SetBool("DownRight", true);
        }

        //UpLeft
        else if (upDownWall.collider == null && leftRightWall.collider == null && downUpWall.collider != null && rightLeftWall.collider != null)
        {
            thisAnimator.SetBool("UpLeft", true);
        }

        //UpRight
        else if (upDownWall.collider == null && rightLeftWall.collider == null && downUpWall.collider != null && leftRightWall.collider != null)
        {
            thisAnimator.SetBool("UpRight", true);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
