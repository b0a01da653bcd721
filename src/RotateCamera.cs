using UnityEngine;

public class RotateCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {

	
		// The method name is passed as a string, so renaming gameCompleteCall stops the call.
		Invoke ("gameCompleteCall", 2.0f);
	}
	
	// Update is called once per frame
	void Update () {

		transform.Rotate (0, transform.eulerAngles.y * Time.deltaTime, 0);
	}
	public void gameCompleteCall()
	{
		
		FindObjectOfType<GameplayScript>().ShowGameComplete();
	}
}
