using UnityEngine;

public class MyVehicleManagerScript : MonoBehaviour
{
	public static GameObject SelectedVehicle;

	private int defaultVehicle;
	public GameObject[] Vehicles;
	
	void Awake()
	{
		// SelectedBus is 1-based; before a bus is chosen it reads as 1, as in the other readers.
		defaultVehicle = PlayerPrefs.GetInt ("SelectedBus", 1);
		SelectedVehicle = Vehicles [defaultVehicle-1];
		SelectedVehicle.SetActive (true);
	}
}
