/*
 * Ends the level by calling GameplayScript.ShowGameOver when this trigger collider touches an
 * object tagged Ground.
 */
using UnityEngine;

public class GroudHitFailScript : MonoBehaviour
{

    
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        

        if(other.gameObject.tag == "Ground")
        {
            FindObjectOfType<GameplayScript>().ShowGameOver();
        }




    }
}
