using UnityEngine;

public class Gate : MonoBehaviour
{
    private GameObject player;

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Any Player-tagged trigger kills the ball found in Start; the gate blocks only while it is
    /// active.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            player.GetComponent<ball>().die();
        }
    }
}
