/*
 * Moves the player ball in a straight line along one axis; a press of Space or the left mouse
 * button swaps the axis. The first press only starts movement. Later presses turn only while the
 * ball is both moving and allowed to turn, and P pauses or resumes. Every frame onPath casts four
 * short rays around the ball and kills it if any ray finds nothing: the sprite is hidden,
 * particles play and the scene reloads. Other objects steer it through the public turn, invert,
 * stop and enable methods, and it fades in on start and out on touching an end-tagged trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ball : MonoBehaviour
{

    public float speed;
    public int waitTime;
    public bool isHorizontal;
    public bool isHorizontalInverted;
    public bool isVerticalInverted;
    /// <summary>
    /// Gates move(). It stays false until the first press, and becomes false when paused, dying or
    /// after stopMoving.
    /// </summary>
    private bool shouldMove;
    private Animator animator;
    /// <summary>
    /// Gates only turning by input; the turn and invert methods below change direction regardless
    /// of it.
    /// </summary>
    private bool shouldTurn;
    public bool hasStarted;
    public ParticleSystem particleSystem;

    void Start()
    {
        hasStarted = false;
        shouldTurn = true;
        shouldMove = false;
        animator = GetComponent<Animator>();
        // The sprite starts fully transparent so FadeTo can fade it in over half a second.
        transform.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0);
        StartCoroutine(FadeTo(1.0f, 0.5f));
    }

    IEnumerator FadeTo(float aValue, float aTime)
    {
        float alpha = transform.GetComponent<SpriteRenderer>().color.a;
        // t runs from 0 to 1 over aTime seconds whatever the frame rate; the loop stops before t
        // reaches 1, so the target alpha is set after it.
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            transform.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, Mathf.Lerp(alpha, aValue, t));
            yield return null;
        }
        transform.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, aValue);
    }

    // Update is called once per frame
    void Update()
    {
        // Moving before the path check means the ball is tested at its position after this frame's
        // step.
        move();
        onPath();

        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
        {
            if (hasStarted && shouldTurn)
            {
                changeMovement();
            } else if (!hasStarted)
            {
                shouldMove = true;
                hasStarted = true;
            }
            
        }

        if (Input.GetKeyDown(KeyCode.P) && hasStarted)
        {
            if (shouldMove)
            {
                shouldMove = false;
            }
            else
            {
                shouldMove = true;
            }
        }

        
        
    }


    public void startEndWait()
    {
    }

    void changeMovement()
    {
            // Turning only while moving stops input from changing the axis while paused. The
            // inverted flags are left as they are, so the ball takes up the last direction it had
            // on the new axis.
            if (shouldMove)
            {
                if (isHorizontal)
                {
                    isHorizontal = false;
                }
                else
                {
                    isHorizontal = true;
                }

            }
    }

    void move()
    {
        if (shouldMove)
        {
            // Direction comes from the axis flag plus one inverted flag per axis: horizontal and
            // not inverted is right, vertical and not inverted is down.
            if (isHorizontal )
            {
                if (!isHorizontalInverted)
                {
                    transform.Translate(Vector3.right * speed * Time.deltaTime);
                }
                else
                {
                    transform.Translate(Vector3.left * speed * Time.deltaTime);
                }
            }
            else
            {
                if (!isVerticalInverted)
                {
                    transform.Translate(Vector3.down * speed * Time.deltaTime);
                }
                else
                {
                    transform.Translate(Vector3.up * speed * Time.deltaTime);
                }
            }
        }
    }



    public void invertHorizontal()
    {
        if (!isHorizontalInverted)
        {
            isHorizontalInverted = true;
        } else
        {
            isHorizontalInverted = false;
        }
    }

    public void invertVertical()
    {
        if (!isVerticalInverted)
        {
            isVerticalInverted = true;
        }
        else
        {
            isVerticalInverted = false;
        }
    }

    public void stopMoving()
    {
        shouldMove = false;
    }

    public void startMoving()
    {
        shouldMove = true;
    }

    public string direction()
    {
        // Later checks override earlier ones, so horizontal and inverted sets "right" and then
        // "left". All four combinations of axis and flag set a value, so the empty string is never
        // returned.
        string result = string.Empty;
        if (isHorizontal)
        {
            result = "right";
        }
        if (!isHorizontal && !isVerticalInverted)
        {
            result = "down";
        }
        if(isHorizontal && isHorizontalInverted)
        {
            result = "left";
        }
        if(!isHorizontal && isVerticalInverted)
        {
            result = "up";
        }
        return result;
    }

    void onPath()
    {
        // Each ray starts 0.22 units from the centre and reaches 0.1 further, hitting only layer 8
        // (mask 256 = 1 << 8). The ball survives only when all four sides find a collider on that
        // layer.
        RaycastHit2D rayright = Physics2D.Raycast(new Vector2(transform.position.x + 0.22f, transform.position.y), Vector2.right, 0.1f,256);
        RaycastHit2D raydown = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y - 0.22f), Vector2.down, 0.1f, 256);
        RaycastHit2D rayleft = Physics2D.Raycast(new Vector2(transform.position.x - 0.22f, transform.position.y), Vector2.left, 0.1f, 256);
        RaycastHit2D rayup = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.22f), Vector2.up, 0.1f, 256);
        if (rayright.collider == null || raydown.collider == null || rayleft.collider == null || rayup.collider == null)
        {
            die();
        }

    }


    public void die()
    {
        StartCoroutine(Dying());
    }

    IEnumerator Dying()
    {
        shouldMove = false;
        // The sprite is hidden and the particle object shown, and after 0.7 seconds the current
        // scene is loaded again.
        GetComponent<SpriteRenderer>().enabled = false;
        particleSystem.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void disableTurning()
    {
        shouldTurn = false;
    }

    public void enableTurning()
    {
        shouldTurn = true;
    }

    /// <summary>
    /// Each turn method sets the axis and its inverted flag together, so one call fixes the full
    /// direction.
    /// </summary>
    public void turnRight()
    {
        isHorizontal = true;
        isHorizontalInverted = false;
    }

    public void turnLeft()
    {
        isHorizontal = true;
        isHorizontalInverted = true;
    }

    public void turnUp()
    {
        isHorizontal = false;
        isVerticalInverted = true;
    }

    public void turnDown()
    {
        isHorizontal = false;
        isVerticalInverted = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Touching an object tagged end fades the ball out over half a second.
        if (collision.tag == "end")
        {
            StartCoroutine(FadeTo(0, 0.5f));
        }
        
    }

}
