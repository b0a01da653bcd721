/*
 * Holds two camera references; Start does nothing with them.
 */
using UnityEngine;

public class Level4HandlerScript : MonoBehaviour
{
    public GameObject firstcamera, maincamera;
    


    void Start()
    {
   }



}
