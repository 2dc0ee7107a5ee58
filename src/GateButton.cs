/*
 * Opens gates when the player steps on this button: it plays the pressed animation and deactivates
 * every object whose tag matches GateTag.
 */
using UnityEngine;

public class GateButton : MonoBehaviour
{
    public string GateTag;
    private Animator animator;
    private GameObject[] gates;
    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        // Gates are collected once here, and FindGameObjectsWithTag returns only active objects,
        // so gates must be active when the scene starts.
        gates = GameObject.FindGameObjectsWithTag(GateTag);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            for(int i =0; i < gates.Length; i++)
            {
                animator.SetBool("isPressed", true);
                gates[i].SetActive(false);
            }
        }
    }
}
