/*
 * Awake caches the back trailer's Rigidbody, and Start schedules raising its mass to 11000 one
 * second later.
 */
using UnityEngine;

public class Level3HandlerScript : MonoBehaviour
{

    public GameObject backTrailer;
    private Rigidbody rb;

    void Start()
    {
        Invoke("IncreaseMass", 1f);
        
    }

    void Awake()
    {
        rb = backTrailer.GetComponent<Rigidbody>();
    }

    public void IncreaseMass()
    {
        rb.mass = 11000f;
    }

}
