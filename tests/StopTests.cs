/*
 * Checks that ground contact fails the level, that the first and final bus stops park a bus and
 * board their passengers, and that the two truck bay scripts park a truck and complete the level.
 * BusLevel builds a level with a Player-tagged bus and fills the gameplay and bus fields. Stop
 * builds a stop at a fixed pose with a marker and three passengers that have not started walking.
 * Triggers and collisions are sent with SendMessage, and frames default to 0.1 s, so each frame
 * count stands for a time. A parked vehicle takes the stop's x and z but keeps its own height.
 */
using System.Linq;
using System.Text.RegularExpressions;
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Ground hits, the bus stops, boarding passengers and the truck bays.
/// </summary>
public class StopTests : SceneTest
{
    /// <summary>
    /// Set by BusLevel. The bus collider is both the body sent into stop triggers and the object
    /// whose pose is checked.
    /// </summary>
    private GameplayScript gameplay;
    private Collider bus;

    /// <summary>A level with a Player-tagged bus at (5, 2, 7).</summary>
    private void BusLevel()
    {
        gameplay = Level();
        // The Player tag marks the bus. In these tests, untagged bodies are ignored by stops and
        // passengers.
        GameObject busObject = Obj("Bus", null, "Player");
        // Starting away from the stop makes parking show as a move to (10, 2, 20).
        busObject.transform.position = new Vector3(5, 2, 7);
        bus = busObject.AddComponent<BoxCollider>();
        busObject.AddComponent<Rigidbody>();
    }

    /// <summary>
    /// A stop at (10, 0, 20) facing 90 degrees, with a marker as its first child and three walking
    /// passengers under "Characters".
    /// </summary>
    private static GameObject Stop(string name, out GameObject[] passengers)
    {
        GameObject stop = Obj(name);
        stop.transform.position = new Vector3(10, 0, 20);
        stop.transform.eulerAngles = new Vector3(0, 90, 0);
        // The marker must be child 0, which the first-stop test expects to be hidden once the bus
        // parks.
        Obj("Marker", stop);
        // The final stop's Characters reference is this child, looked up by name.
        GameObject characters = Obj("Characters", stop);
        passengers = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            passengers[i] = Obj("Passenger" + i, characters);
            // Movement starts disabled, so AssertWalking can only pass once a stop enables it.
            passengers[i].AddComponent<splineMove>().enabled = false;
            passengers[i].AddComponent<Animator>();
            passengers[i].AddComponent<PassengerScript>();
        }
        return stop;
    }

    private ParkingPositionScript FirstStop(out GameObject[] passengers)
    {
        BusLevel();
        Add<VehicleCameraController>("VehicleCamera");
        var stop = Stop("ParkingPosition", out passengers).AddComponent<ParkingPositionScript>();
        stop.parkingImage = Hidden("ParkingBar").AddComponent<Image>();
        stop.MainCamera = Obj("MainCamera");
        stop.ParkingCamera = Hidden("ParkingCamera");
        stop.Bus = bus.gameObject;
        stop.FinalPosition = Hidden("FinalPosition");
        stop.exitButton = Hidden("ExitButton");
        stop.OpenGateButton = Obj("OpenGateButton");
        stop.personCom = Obj("personCom");
        stop.cncCamera = Hidden("PersonCamera");
        stop.player = Hidden("Player");
        stop.cube = Obj("cube");
        // ExitDriver is expected to place the player at this cube's position.
        stop.cube.transform.position = new Vector3(8, 0, 18);
        stop.lumberVehicle = Hidden("LumberVehicle");
        stop.jeeparrow = Obj("Arrow");
        stop.buscollider = Obj("BusDoor");
        // Starts as a trigger and must become solid after ExitDriver.
        stop.buscollider.AddComponent<BoxCollider>().isTrigger = true;
        stop.lumberjack = Hidden("LumberJack");
        stop.firstcamera = Hidden("FirstCamera");
        stop.mainCamera = Obj("CraneCamera");
        // One frame runs the scripts' start code before any trigger is sent.
        Frames(1);
        return stop;
    }

    private static void Board(GameObject[] passengers, Collider bus)
    {
        foreach (GameObject passenger in passengers)
        {
            // A passenger reaching the bus is simulated by that passenger's own trigger call with
            // the bus collider.
            passenger.SendMessage("OnTriggerEnter", bus);
        }
    }

    private static void AssertWalking(GameObject[] passengers)
    {
        // Walking means the path mover is enabled and the Animator's walk flag is set.
        Assert.All(passengers, p => Assert.True(p.GetComponent<splineMove>().enabled && p.GetComponent<Animator>().GetBool("walk")));
    }

    [Fact]
    public void GroundHitShowsTheFailImageThenAnAdThenFailsOnce()
    {
        gameplay = Level();
        var hit = Add<ColliderForGameOver>("Bus");
        Image failed = Add<Image>("FailedImage");
        failed.enabled = false;
        hit.FailedImage = failed.gameObject;
        GameObject ground = Obj("Terrain", null, "Ground");
        Frames(1);
        // Two hits are sent, so the later GameOver count shows that the level fails only once.
        hit.gameObject.SendMessage("OnCollisionEnter", new Collision(ground));
        hit.gameObject.SendMessage("OnCollisionEnter", new Collision(ground));
        Assert.True(failed.enabled);

        // 1.6 s after the hit, the interstitial has been printed but the fail dialog is not shown.
        // By 4.6 s the fail image is gone and the dialog is up.
        Frames(16);
        Assert.Contains("AdMob interstitial", Printed);
        Assert.False(gameplay.GameFailDialog.activeSelf);
        Frames(30);
        Assert.False(failed.enabled);
        Assert.True(gameplay.GameFailDialog.activeSelf);
        // A further 1000 s must add no second GameOver.
        Frames(100, 10);
        Assert.Single(Regex.Matches(Printed, "GameOver"));
    }

    [Fact]
    public void GroundTriggerFailsTheLevel()
    {
        gameplay = Level();
        var hit = Add<GroudHitFailScript>("Bus");
        Frames(1);
        // An untagged road collider is ignored. Only a Ground-tagged one fails the level.
        hit.gameObject.SendMessage("OnTriggerEnter", Add<BoxCollider>("Road"));
        Assert.False(gameplay.GameFailDialog.activeSelf);
        hit.gameObject.SendMessage("OnTriggerEnter", Obj("Terrain", null, "Ground").AddComponent<BoxCollider>());
        Assert.True(gameplay.GameFailDialog.activeSelf);
    }

    [Fact]
    public void FirstStopParksTheBusLetsTheDriverOutAndBoardsThreePassengers()
    {
        var stop = FirstStop(out GameObject[] passengers);
        // A non-zero joystick value shows that parking resets it to 0.
        PlayerPrefs.SetFloat("JoyStickValX", 0.7f);
        // The game buttons are shown first so that their hiding on parking can be seen.
        gameplay.ShowGameButtons();
        stop.gameObject.SendMessage("OnTriggerEnter", bus);
        Assert.False(stop.jeeparrow.activeSelf);
        Assert.True(stop.parkingImage.gameObject.activeSelf);
        // Within 1.1 s of entering, the bus is placed at the stop's x and z with its own height 2
        // and turned to the stop's 90 degrees. It is also made kinematic and its collider is
        // disabled.
        Frames(11);
        Assert.Equal(new Vector3(10, 2, 20), bus.transform.position);
        Assert.Equal(90, bus.transform.eulerAngles.y);
        Assert.True(bus.GetComponent<Rigidbody>().isKinematic);
        Assert.False(bus.enabled);
        Assert.Equal(0, PlayerPrefs.GetFloat("JoyStickValX"));
        Assert.Equal(new[] { false, false, false }, Shown(gameplay.GameButtons));
        Assert.True(stop.exitButton.activeSelf);
        Assert.False(stop.transform.GetChild(0).gameObject.activeSelf);

        // Leaving the bus shows the player at the cube and aims the vehicle camera at personCom.
        // It shows the lumber vehicle, person camera, lumberjack and first camera, and hides the
        // crane camera and the exit button.
        stop.ExitDriver();
        Assert.True(stop.player.activeSelf);
        Assert.Equal(stop.cube.transform.position, stop.player.transform.position);
        Assert.Same(stop.personCom.transform, Object.FindObjectOfType<VehicleCameraController>().target);
        Assert.Equal(new[] { true, true, true, true, false, false }, Shown(new[] { stop.lumberVehicle, stop.cncCamera, stop.lumberjack, stop.firstcamera, stop.mainCamera, stop.exitButton }));
        Assert.False(stop.buscollider.GetComponent<Collider>().isTrigger);

        stop.DoorOpenButtonClicked();
        AssertWalking(passengers);
        Assert.False(stop.OpenGateButton.activeSelf);
        // Two of the three boarded passengers must not finish the stop; the third does.
        Board(passengers.Take(2).ToArray(), bus);
        Frames(1);
        Assert.False(stop.FinalPosition.activeSelf);
        Board(passengers.Skip(2).ToArray(), bus);
        Frames(1);
        Assert.True(stop.MainCamera.activeSelf);
        Assert.False(stop.ParkingCamera.activeSelf);
        Assert.False(bus.GetComponent<Rigidbody>().isKinematic);
        Assert.True(stop.FinalPosition.activeSelf);
        // Find returning null means the stop object is no longer active in the scene.
        Assert.Null(GameObject.Find("ParkingPosition"));
    }

    [Fact]
    public void StopIgnoresOtherBodiesAndEmptiesTheBarWhenLeftEarly()
    {
        var stop = FirstStop(out _);
        Collider other = Add<BoxCollider>("Jeep");
        // An untagged body does not start parking, even after 2 s.
        stop.gameObject.SendMessage("OnTriggerEnter", other);
        Frames(20);
        Assert.False(stop.parkingImage.gameObject.activeSelf);
        Assert.True(stop.jeeparrow.activeSelf);

        stop.gameObject.SendMessage("OnTriggerEnter", bus);
        Frames(5);
        // Leaving after 0.5 s empties and hides the bar and shows the arrow again. For 2 s after
        // that, the exit button must stay hidden and the bus must not move.
        stop.gameObject.SendMessage("OnTriggerExit", bus);
        Assert.Equal(0, stop.parkingImage.fillAmount);
        Assert.False(stop.parkingImage.gameObject.activeSelf);
        Assert.True(stop.jeeparrow.activeSelf);
        Frames(20);
        Assert.False(stop.exitButton.activeSelf);
        Assert.Equal(new Vector3(5, 2, 7), bus.transform.position);
    }

    [Fact]
    public void FinalStopParksEveryBusWalksThePassengersAndCompletesOnce()
    {
        BusLevel();
        var stop = Stop("FinalPosition", out GameObject[] passengers).AddComponent<FinalPositionScript>();
        stop.Characters = stop.transform.FindChild("Characters").gameObject;
        stop.Characters.SetActive(false);
        stop.parkingImage = Hidden("ParkingBar").AddComponent<Image>();
        stop.MainCamera = Obj("MainCamera");
        stop.ParkingCamera = Hidden("ParkingCamera");
        GameObject otherBus = Obj("Bus2");
        otherBus.AddComponent<Rigidbody>();
        // otherBus has no collider and never enters the trigger, yet the stop parks it too.
        stop.Buses = new[] { bus.gameObject, otherBus };
        Frames(1);
        stop.gameObject.SendMessage("OnTriggerEnter", bus);
        Frames(11);
        // Each bus moves to the stop's x and z but keeps its own height: 2 for the bus and 0 for
        // otherBus.
        Assert.All(stop.Buses, b => Assert.Equal(new Vector3(10, b == otherBus ? 0 : 2, 20), b.transform.position));
        Assert.All(stop.Buses, b => Assert.True(b.GetComponent<Rigidbody>().isKinematic));
        Assert.True(stop.ParkingCamera.activeSelf);
        Assert.False(stop.MainCamera.activeSelf);
        // The passengers appear between 2.5 s and 2.6 s after the bus enters, and they start
        // walking.
        Frames(14);
        Assert.False(stop.Characters.activeSelf);
        Frames(1);
        Assert.True(stop.Characters.activeSelf);
        AssertWalking(passengers);

        Board(passengers, bus);
        // One second after the last passenger boards, the complete dialog is shown and exactly one
        // interstitial has been printed.
        Frames(10);
        Assert.True(gameplay.GameCompleteDialog.activeSelf);
        Assert.Single(Regex.Matches(Printed, "AdMob interstitial"));
    }

    [Fact]
    public void PassengerReachingTheBusCountsForItsOwnStop()
    {
        BusLevel();
        Stop("ParkingPosition", out GameObject[] first).AddComponent<ParkingPositionScript>();
        Stop("FinalPosition", out GameObject[] last).AddComponent<FinalPositionScript>();
        Frames(1);
        // A passenger touching an untagged road collider stays active.
        first[0].SendMessage("OnTriggerEnter", Add<BoxCollider>("Road"));
        Assert.True(first[0].activeSelf);

        Board(new[] { first[0], last[0], last[1] }, bus);
        // Counts are kept per stop class: one passenger from the first stop and two from the final
        // stop.
        Assert.Equal(1, ParkingPositionScript.PassengerCount);
        Assert.Equal(2, FinalPositionScript.PassengerCount);
        Assert.False(first[0].activeSelf);
        Assert.False(last[1].activeSelf);
    }

    [Fact]
    public void TruckBaysParkTheTruckAndCompleteTheLevel()
    {
        // The same checks run for both bay scripts. Each pass resets the engine itself, because
        // the constructor resets it only once.
        for (int bayKind = 0; bayKind < 2; bayKind++)
        {
            EngineHost.Reset();
            gameplay = Level();
            GameObject truck = Obj("Truck", null, "Player");
            Collider body = truck.AddComponent<BoxCollider>();
            truck.AddComponent<Rigidbody>();
            // The truck starts at the origin, so parking shows as a move to (3, 0, 4) and a turn
            // to 180 degrees.
            GameObject bay = Obj("Bay");
            bay.transform.position = new Vector3(3, 0, 4);
            bay.transform.eulerAngles = new Vector3(0, 180, 0);
            Obj("Marker", bay);
            Image bar = Hidden("ParkingBar").AddComponent<Image>();
            GameObject mainCamera = Obj("MainCamera"), parkingCamera = Hidden("ParkingCamera");
            if (bayKind == 0)
            {
                var lumberBay = bay.AddComponent<FinalPositionScriptLumberTransport>();
                lumberBay.parkingImage = bar;
                lumberBay.MainCamera = mainCamera;
                lumberBay.ParkingCamera = parkingCamera;
            }
            else
            {
                var level2Bay = bay.AddComponent<FinalPositionScriptlevel2>();
                level2Bay.parkingImage = bar;
                level2Bay.MainCamera = mainCamera;
                level2Bay.ParkingCamera = parkingCamera;
                // Only this bay script is given the truck directly.
                level2Bay.bus = truck;
            }
            Frames(1);
            bay.SendMessage("OnTriggerEnter", body);
            Frames(11);
            Assert.Equal(new Vector3(3, 0, 4), truck.transform.position);
            Assert.Equal(180, truck.transform.eulerAngles.y);
            Assert.True(truck.GetComponent<Rigidbody>().isKinematic);
            Assert.True(parkingCamera.activeSelf);
            Assert.False(mainCamera.activeSelf);
            // The complete dialog is still hidden 2.5 s after entry and is shown by 2.7 s.
            Frames(14);
            Assert.False(gameplay.GameCompleteDialog.activeSelf);
            Frames(2);
            Assert.True(gameplay.GameCompleteDialog.activeSelf);
        }
    }
}
