/*
 * When the scene starts, it reads the saved SelectedBus number, which is 1 if none is saved. It
 * copies the color of bus material 1–4 onto three renderers. Any other number leaves their colors
 * as they are.
 */
using UnityEngine;

public class LumberJackColorScript : MonoBehaviour {

	public Material bus1Mat;
	public Material bus2Mat;
	public Material bus3Mat;
	public Material bus4Mat;
	public GameObject busMat;
	public GameObject busMat1;
	public GameObject busMat2;
	
	// Use this for initialization
	void Start () {
		
	
		// Reading material or materials gives each renderer its own material instance, so the
		// shared assets keep their colors.
		Material myMat = busMat.GetComponent<MeshRenderer> ().materials [0];
		Material myMat1 = busMat1.GetComponent<MeshRenderer> ().material;
		Material myMat2 = busMat2.GetComponent<MeshRenderer> ().material;
		
		int mSelectionBusNumber = PlayerPrefs.GetInt ("SelectedBus", 1);
		
		if (mSelectionBusNumber == 1) {
			
			myMat.color = bus1Mat.color;
			myMat1.color = bus1Mat.color;
			myMat2.color = bus1Mat.color;
			
			
		} else if (mSelectionBusNumber == 2) {
			
			myMat.color = bus2Mat.color;
			myMat1.color = bus2Mat.color;
			myMat2.color = bus2Mat.color;
			
			
		} else if (mSelectionBusNumber == 3) {
			
			myMat.color = bus3Mat.color;
			myMat1.color = bus3Mat.color;
			myMat2.color = bus3Mat.color;
			
			
		} else if (mSelectionBusNumber == 4) {
			
			myMat.color = bus4Mat.color;
			myMat1.color = bus4Mat.color;
			myMat2.color = bus4Mat.color;
			
			
		}
	}
	
}
