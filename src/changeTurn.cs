/*
 * A one-shot switch. The first collider to enter its trigger sets the pressed animation and
 * rotates every object in Turns by a quarter turn. It then tells each Turn which of its four child
 * colliders now answers to each direction name. Rotation steps from 0 to 90 to 180 to 270 and back
 * to 0, and each step gives every direction name a different child collider.
 */
using UnityEngine;

public class changeTurn : MonoBehaviour
{
    /// <summary>
    /// Nothing in this class resets it, so entries after the first do nothing.
    /// </summary>
    private bool wasPressed;
    public GameObject[] Turns;
    private Animator thisAnimator;
    // Start is called before the first frame update
    void Start()
    {
        wasPressed = false;
        thisAnimator = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        // Any collider entering triggers the switch; there is no tag check.
        if (!wasPressed)
        {
            wasPressed = true;
            thisAnimator.SetBool("isPressed", true);
            for (int i = 0; i < Turns.Length; i++)
            {
                // Each entry in Turns needs children named collider1 to collider4 and a Turn
                // component.
                Collider2D collider1 = Turns[i].transform.Find("collider1").GetComponent<Collider2D>();
                Collider2D collider2 = Turns[i].transform.Find("collider2").GetComponent<Collider2D>();
                Collider2D collider3 = Turns[i].transform.Find("collider3").GetComponent<Collider2D>();
                Collider2D collider4 = Turns[i].transform.Find("collider4").GetComponent<Collider2D>();
                Turn turn = Turns[i].GetComponent<Turn>();
                // eulerAngles can read back slightly off, so it is rounded to whole degrees; any
                // angle other than 0, 90 or 180 (including 270) falls to the last branch and
                // snaps to 0.
                int angle = Mathf.RoundToInt(Turns[i].transform.eulerAngles.z) % 360;
                if (angle == 0)
                {
                    // Only z is changed; the x and y rotations are kept.
                    Vector3 rotationVector = Turns[i].transform.rotation.eulerAngles;
                    rotationVector.z = 90;
                    Turns[i].transform.rotation = Quaternion.Euler(rotationVector);
                    // At 90 degrees Up is collider2 and Down is collider1. The names move on at
                    // each step: Up goes collider2, collider4, collider1, collider3 as the angle
                    // goes 90, 180, 270, 0.
                    turn.changeCollider("Up", collider2);
                    turn.changeCollider("Down", collider1);
                    turn.changeCollider("Left", collider3);
                    turn.changeCollider("Right", collider4);
                }
                else if (angle == 90){
                    Vector3 rotationVector = Turns[i].transform.rotation.eulerAngles;
                    rotationVector.z = 180;
                    Turns[i].transform.rotation = Quaternion.Euler(rotationVector);
                    turn.changeCollider("Up", collider4);
                    turn.changeCollider("Down", collider3);
                    turn.changeCollider("Left", collider2);
                    turn.changeCollider("Right", collider1);
                }
                else if (angle == 180)
                {
                    Vector3 rotationVector = Turns[i].transform.rotation.eulerAngles;
                    rotationVector.z = 270;
                    Turns[i].transform.rotation = Quaternion.Euler(rotationVector);
                    turn.changeCollider("Up", collider1);
                    turn.changeCollider("Down", collider2);
                    turn.changeCollider("Left", collider4);
                    turn.changeCollider("Right", collider3);
                }
                else
                {
                    Vector3 rotationVector = Turns[i].transform.rotation.eulerAngles;
                    rotationVector.z = 0;
                    Turns[i].transform.rotation = Quaternion.Euler(rotationVector);
                    turn.changeCollider("Up", collider3);
                    turn.changeCollider("Down", collider4);
                    turn.changeCollider("Left", collider1);
                    turn.changeCollider("Right", collider2);
                }
            }
        }
    }
}
