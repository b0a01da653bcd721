// Stand-in for Edy's Vehicle Physics (namespace EVP): the vehicles, input, camera and vehicle
// manager that the scripts switch between. There is no driving physics here.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
    }

    /// <summary>
    /// The player's input drives the target vehicle.
    /// </summary>
    public class VehicleStandardInput : MonoBehaviour
    {
        public VehicleController target;
    }

    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
        public Transform lumberRotationPivot;
        public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();

        public class SmoothFollowSettings
        {
            public bool followVelocity = true;
        }
    }

    public class VehicleManager : MonoBehaviour
    {
        public VehicleController[] vehicles;

        /// <summary>
        /// Enables vehicle index's controller, disables the others and points the scene's input at
        /// it.
        /// </summary>
        public void SelectVehicle(int index)
        {
            for (int i = 0; i < vehicles.Length; i++)
            {
                vehicles[i].enabled = i == index;
            }
            VehicleStandardInput input = FindObjectOfType<VehicleStandardInput>();
            if (input != null)
            {
                input.target = vehicles[index];
            }
        }
    }
}
