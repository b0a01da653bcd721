/*
 * When a collider tagged Log enters this trigger, each jaw switches to its other box collider and
 * the arrow is hidden.
 */
using UnityEngine;

public class JawCenterScript : MonoBehaviour
{

    public GameObject LeftJaw;
    public GameObject RightJaw;
    public GameObject arrow;
    public GameObject cargocom;
    
    void OnTriggerEnter(Collider other)
    {

        if (other.GetComponent<Collider>().tag.Equals("Log"))
        {
            EnableJaws();
        }
        

    }

    void EnableJaws()
    {
        // Expects each jaw to have at least two BoxColliders: the one at index 1 is turned off and
        // the one at index 0 is turned on, in component order.
        LeftJaw.GetComponents<BoxCollider>()[1].enabled = false;
        LeftJaw.GetComponents<BoxCollider>()[0].enabled = true;

        RightJaw.GetComponents<BoxCollider>()[1].enabled = false;
        RightJaw.GetComponents<BoxCollider>()[0].enabled = true;
        arrow.SetActive(false);
    }

}
