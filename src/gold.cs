/*
 * A pickup: when the player enters it, it reports to the assigned End through GoldGot and then
 * destroys itself, so it is counted once.
 */
using UnityEngine;

public class gold : MonoBehaviour
{
    public string level;
    public End end;


    // Use this for initialization
    void Start()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            end.GoldGot();
            Destroy(gameObject);

        }
    }

}
