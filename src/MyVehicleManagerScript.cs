using UnityEngine;

public class MyVehicleManagerScript : MonoBehaviour
{
	public static GameObject SelectedVehicle;

	private int defaultVehicle;
	public GameObject[] Vehicles;
	
	void Awake()
	{
		// SelectedBus is 1-based. A missing key gives 0, and index -1 throws.
		defaultVehicle = PlayerPrefs.GetInt ("SelectedBus");
		SelectedVehicle = Vehicles [defaultVehicle-1];
		SelectedVehicle.SetActive (true);
	}
}
