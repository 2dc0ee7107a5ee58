using UnityEngine;

/// <summary>
/// Tile trigger that tracks the ball entering and leaving; both handlers only check the tag.
/// </summary>
public class Floor : MonoBehaviour
{
    public Animator thisAnimator;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals("Player"))
        {
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag.Equals("Player"))
        {
        }
    }
}
