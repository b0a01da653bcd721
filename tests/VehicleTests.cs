/*
 * Checks how control passes between the vehicles, the crane and the player on foot. Also covers
 * the guide arrow, the lifter and crane arm controls, log grabbing, bus colouring and bus
 * selection. Zones are triggered through SendMessage with bodies tagged Player, Active, challan or
 * Log. Results are read from active flags, Rigidbody.isKinematic and the targets of
 * VehicleStandardInput and VehicleCameraController. Hold controls are pressed, run for frames of
 * fixed length and then released, so each expected value is a rate times the held time, cut off at
 * a limit. Tests with several cases call EngineHost.Reset for each one.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Getting in and out of the vehicles, the crane, the lifter and the guide arrow.
/// </summary>
public class VehicleTests : SceneTest
{
    private static Collider Body(string tag)
    {
        // The tag is what the zone scripts tell apart. The collider lets the body be sent as the
        // trigger argument.
        return Obj("Body", null, tag).AddComponent<BoxCollider>();
    }

    private static VehicleController[] Vehicles(int count)
    {
        // Each controller sits on its own object, so a test can check which one input targets and
        // which are enabled.
        var vehicles = new VehicleController[count];
        for (int i = 0; i < count; i++)
        {
            vehicles[i] = Add<VehicleController>("Vehicle" + i);
        }
        return vehicles;
    }

    [Fact]
    public void EnteringTheZoneHandsTheTruckToThePlayersInput()
    {
        GameplayScript gameplay = Level();
        // The test finds Truck by name later to check its Rigidbody, which is expected to be
        // kinematic after start.
        Obj("Truck").AddComponent<Rigidbody>();
        Obj("CoM");
        var manager = Add<MyVehicleManagerScript>("VehicleManager");
        // With SelectedBus unset, the first vehicle is expected to be shown, and only it has a
        // VehicleController.
        manager.Vehicles = new[] { Hidden("Bus1"), Hidden("Bus2") };
        manager.Vehicles[0].AddComponent<VehicleController>();
        var input = Add<VehicleStandardInput>("Input");
        var zone = Add<EnableVehicle>("Zone");
        zone.Crane = Obj("Crane");
        zone.Crane.AddComponent<Rigidbody>();
        zone.mainCamera = Obj("MainCamera");
        zone.firstcamera = Obj("FirstCamera");
        zone.Lumbercontrols = Hidden("LumberControls");
        zone.camerabtn = Hidden("CameraButton");
        zone.MapCamera = Obj("MapCamera");
        Frames(1);
        Rigidbody truck = GameObject.Find("Truck").GetComponent<Rigidbody>();
        Assert.True(manager.Vehicles[0].activeSelf);
        // Start hides the map camera and the first camera, and shows the camera button and the
        // lumber controls.
        Assert.Equal(new[] { false, true, true, false }, Shown(new[] { zone.MapCamera, zone.camerabtn, zone.Lumbercontrols, zone.firstcamera }));
        Assert.True(truck.isKinematic);

        // A Player-tagged body changes nothing: the zone stays active and input still has no
        // target.
        zone.gameObject.SendMessage("OnTriggerStay", Body("Player"));
        Assert.True(zone.gameObject.activeSelf);
        Assert.Null(input.target);

        // An Active-tagged body hands over control. The first camera replaces the main one, the
        // map camera shows, and the buttons and the zone itself hide. The crane is also frozen,
        // the truck is freed and input is aimed at the shown bus.
        zone.gameObject.SendMessage("OnTriggerStay", Body("Active"));
        Assert.Equal(new[] { true, false, false, false, true, false }, Shown(new[] { zone.firstcamera, zone.mainCamera, zone.camerabtn, zone.Lumbercontrols, zone.MapCamera, zone.gameObject }));
        Assert.True(zone.Crane.GetComponent<Rigidbody>().isKinematic);
        Assert.False(truck.isKinematic);
        Assert.Same(manager.Vehicles[0].GetComponent<VehicleController>(), input.target);
        Assert.True(gameplay.GameButtons[0].activeSelf);
    }

    [Fact]
    public void ChallanHandsControlToTheCrane()
    {
        GameplayScript gameplay = Level();
        var camera = Add<VehicleCameraController>("VehicleCamera");
        var manager = Add<VehicleManager>("VehicleManager");
        manager.vehicles = Vehicles(2);
        var input = Add<VehicleStandardInput>("Input");
        var arrow = Add<ArrowLookAt>("Arrow");
        Obj("log").transform.position = new Vector3(-4, 0, 0);
        var crane = Add<EableLumber>("CraneZone");
        var level4 = Add<EableLumber1Level4>("CraneZoneLevel4");
        crane.lumbercom = Obj("lumbercom").transform;
        crane.lumberRotationCom = Obj("lumberRotationCom").transform;
        crane.maincamera = level4.maincamera = Hidden("MainCamera");
        crane.player = level4.player = Obj("Player");
        crane.cncCamera = level4.cncCamera = Obj("PersonCamera");
        crane.lumberjackcontrol = level4.lumberjackcontrol = Hidden("CraneControls");
        crane.firstCamera = level4.firstCamera = Obj("FirstCamera");
        Frames(1);
        // The crane zone ignores the Player tag.
        crane.gameObject.SendMessage("OnTriggerEnter", Body("Player"));
        Assert.True(crane.player.activeSelf);

        // The Level4 zone, on a challan body, shows the main camera and crane controls and hides
        // the player, person camera and first camera. It leaves the camera and input targets
        // unset.
        level4.gameObject.SendMessage("OnTriggerEnter", Body("challan"));
        Assert.Equal(new[] { true, false, false, true, false }, Shown(new[] { crane.maincamera, crane.player, crane.cncCamera, crane.lumberjackcontrol, crane.firstCamera }));
        Assert.True(gameplay.GameButtons[0].activeSelf);
        Assert.Null(camera.target);
        Assert.Null(input.target);

        // This zone also moves the targets: the camera goes to lumbercom with lumberRotationCom as
        // pivot, input goes to the second vehicle with only that one enabled, and the arrow goes
        // to the object named log.
        crane.gameObject.SendMessage("OnTriggerEnter", Body("challan"));
        Assert.Same(crane.lumbercom, camera.target);
        Assert.Same(crane.lumberRotationCom, camera.lumberRotationPivot);
        Assert.Same(manager.vehicles[1], input.target);
        Assert.Equal(new[] { false, true }, new[] { manager.vehicles[0].enabled, manager.vehicles[1].enabled });
        Assert.Same(GameObject.Find("log").transform, arrow.target);
        Frames(1);
        // The arrow at the origin facing log at (-4, 0, 0) points along negative x, which is yaw
        // 270.
        Assert.Equal(270, arrow.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void ArrowTurnsEachFrameToFaceItsTarget()
    {
        var arrow = Add<ArrowLookAt>("Arrow");
        arrow.target = Obj("Target").transform;
        arrow.target.position = new Vector3(5, 0, 5);
        Frames(1);
        // Yaw is atan2 of the offset's x and z: (5, 0, 5) gives 45 and (0, 0, -5) gives 180.
        Assert.Equal(45, arrow.transform.eulerAngles.y, 3);
        arrow.target.position = new Vector3(0, 0, -5);
        Frames(1);
        Assert.Equal(180, arrow.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void CargoZoneStopsTheCameraFollowingVelocityOnce()
    {
        var camera = Add<VehicleCameraController>("VehicleCamera");
        var cargo = Add<EnableMainCargoVehicleScript>("CargoZone");
        Frames(1);
        cargo.gameObject.SendMessage("OnTriggerEnter", Body("Player"));
        // Player-tagged bodies leave velocity following on. The first Active body turns it off.
        Assert.True(camera.smoothFollowSettings.followVelocity);
        cargo.gameObject.SendMessage("OnTriggerEnter", Body("Active"));
        cargo.gameObject.SendMessage("OnTriggerEnter", Body("Active"));
        // The second Active body must not print Working again. The frame runs before the zone is
        // looked up, and by then the zone must be gone.
        Frames(1);
        Assert.False(camera.smoothFollowSettings.followVelocity);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Printed, "Working"));
        Assert.Null(GameObject.Find("CargoZone"));
    }

    [Fact]
    public void PlayerLeavingTheJeepFreesIt()
    {
        var free = Add<GetFreeVehicleJeep>("JeepBlock");
        free.jeepVehicle = Obj("Jeep");
        free.jeepVehicle.AddComponent<VehicleController>().enabled = false;
        Frames(1);
        free.gameObject.SendMessage("OnCollisionExit", new Collision(Body("Active").gameObject));
        // An exit by an Active body leaves the jeep disabled. Only a Player-tagged body frees it.
        Assert.False(free.jeepVehicle.GetComponent<VehicleController>().enabled);
        free.gameObject.SendMessage("OnCollisionExit", new Collision(Body("Player").gameObject));
        Assert.True(free.jeepVehicle.GetComponent<VehicleController>().enabled);
    }

    [Fact]
    public void Level2SwitchesBetweenTheLumberTruckAndTheJeep()
    {
        var camera = Add<VehicleCameraController>("VehicleCamera");
        var manager = Add<VehicleManager>("VehicleManager");
        manager.vehicles = Vehicles(2);
        var input = Add<VehicleStandardInput>("Input");
        var level2 = Add<Level2HandlerScript>("Level2");
        level2.jeepCom = Obj("jeepCom");
        level2.jeepRotationCom = Obj("jeepRotationCom");
        level2.lumberCom = Obj("lumberCom");
        level2.lumberRotationCom = Obj("lumberRotationCom");
        level2.lumberbtn = Obj("LumberButton");
        level2.jeepbtn = Obj("JeepButton");
        level2.lumberController = Obj("CraneControls");
        Frames(1);
        // At start, only the jeep button is shown.
        Assert.Equal(new[] { false, true }, Shown(new[] { level2.lumberbtn, level2.jeepbtn }));

        // setJeepCom hands input to the second vehicle, moves the camera to the jeep coms, hides
        // the crane controls and swaps the buttons.
        level2.setJeepCom();
        Assert.Same(manager.vehicles[1], input.target);
        Assert.Same(level2.jeepCom.transform, camera.target);
        Assert.Same(level2.jeepRotationCom.transform, camera.lumberRotationPivot);
        Assert.Equal(new[] { false, true, false }, Shown(new[] { level2.lumberController, level2.lumberbtn, level2.jeepbtn }));

        // setlumberCom hands input back to the first vehicle and disables the second. It also
        // restores the lumber coms, the controls and the buttons.
        level2.setlumberCom();
        Assert.Same(manager.vehicles[0], input.target);
        Assert.False(manager.vehicles[1].enabled);
        Assert.Same(level2.lumberCom.transform, camera.target);
        Assert.Same(level2.lumberRotationCom.transform, camera.lumberRotationPivot);
        Assert.Equal(new[] { true, false, true }, Shown(new[] { level2.lumberController, level2.lumberbtn, level2.jeepbtn }));
    }

    [Fact]
    public void Level3TrailerGetsItsMassAfterOneSecond()
    {
        var level3 = Add<Level3HandlerScript>("Level3");
        level3.backTrailer = Obj("Trailer");
        Rigidbody trailer = level3.backTrailer.AddComponent<Rigidbody>();
        Frames(10);
        // After 1 s of 0.1 s frames the mass is still the default 1. By 1.1 s it is 11000.
        Assert.Equal(1, trailer.mass);
        Frames(1);
        Assert.Equal(11000, trailer.mass);
    }

    [Fact]
    public void LifterChosenBySelectedBusMovesWhileHeldWithinItsLimits()
    {
        for (int bus = 1; bus <= 2; bus++)
        {
            EngineHost.Reset();
            // SelectedBus 1 or 2 decides which lifter moves. The other lifter must stay at height
            // 0.
            PlayerPrefs.SetInt("SelectedBus", bus);
            var handler = Add<LifterHanlderScript>("Lifter");
            handler.Lifter1 = Obj("Lifter1");
            handler.Lifter2 = Obj("Lifter2");
            GameObject chosen = bus == 1 ? handler.Lifter1 : handler.Lifter2;
            chosen.transform.localPosition = new Vector3(0, 2, 0);
            Frames(1);
            handler.TouchDownToUpLift();
            Frames(2, 1);
            handler.TouchUpToUpLift();
            Frames(2, 1);
            // Holding up for 2 s and then releasing for 2 s leaves y at 3, so the lifter rose 0.5
            // per second and stopped on release.
            Assert.Equal(3, chosen.transform.localPosition.y, 3);
            handler.TouchDownToDownLift();
            Frames(10, 1);
            // Ten seconds down from 3 would pass -2, so 1.16 is the lower limit.
            Assert.Equal(1.16f, chosen.transform.localPosition.y, 3);
            handler.TouchupToDawnLift();
            handler.TouchDownToUpLift();
            Frames(10, 1);
            // Ten seconds up from 1.16 would reach 6.16, so 3.9 is the upper limit.
            Assert.Equal(3.9f, chosen.transform.localPosition.y, 3);
            Assert.Equal(0, (bus == 1 ? handler.Lifter2 : handler.Lifter1).transform.localPosition.y);
        }
    }

    [Fact]
    public void CraneArmAndJawsTurnWhileHeldWithinTheirLimits()
    {
        var crane = Add<LumberControllerHandler>("CraneControls");
        crane.lumberJoint1 = Obj("Joint");
        crane.rightjaw = Obj("RightJaw");
        crane.leftjaw = Obj("LeftJaw");
        crane.lumberJoint1.transform.localEulerAngles = new Vector3(300, 0, 0);
        crane.rightjaw.transform.localEulerAngles = new Vector3(330, 0, 0);
        crane.leftjaw.transform.localEulerAngles = new Vector3(20, 0, 0);
        Frames(1);
        crane.TouchDownToUpLift();
        Frames(1, 0.5f);
        // Half a second up turns the joint from 300 to 295, so it moves 10 degrees per second
        // toward lower x.
        Assert.Equal(295, crane.lumberJoint1.transform.localEulerAngles.x, 3);
        Frames(3, 1);
        crane.TouchUpToUpLift();
        // Three more seconds would reach 265, so 290 is the lower limit.
        Assert.Equal(290, crane.lumberJoint1.transform.localEulerAngles.x, 3);
        crane.TouchDownToDownLift();
        Frames(6, 1);
        crane.TouchupToDawnLift();
        Frames(1, 1);
        // Six seconds down from 290 would reach 350, and the frame after release adds nothing, so
        // 340 is the upper limit.
        Assert.Equal(340, crane.lumberJoint1.transform.localEulerAngles.x, 3);

        crane.TouchDownToOpenJaw();
        Frames(1, 1);
        // Opening moves the jaws 10 degrees per second in opposite directions: right from 330 to
        // 320, left from 20 to 30.
        Assert.Equal(320, crane.rightjaw.transform.localEulerAngles.x, 3);
        Assert.Equal(30, crane.leftjaw.transform.localEulerAngles.x, 3);
        Frames(3, 1);
        crane.TouchUpToOpenJaw();
        // Three more seconds stop at 310 and 40, the open limits.
        Assert.Equal(310, crane.rightjaw.transform.localEulerAngles.x, 3);
        Assert.Equal(40, crane.leftjaw.transform.localEulerAngles.x, 3);
        crane.TouchDownToCloseJaw();
        Frames(6, 1);
        crane.TouchUpToCloseJaw();
        Frames(1, 1);
        // Closing for 6 s from 310 and 40 would pass 360 and 0, so the jaws stop at 359 and 0.
        Assert.Equal(359, crane.rightjaw.transform.localEulerAngles.x, 3);
        Assert.Equal(0, crane.leftjaw.transform.localEulerAngles.x, 3);

        crane.changeMainJointValue(315);
        // The direct setter places the joint at the given angle.
        Assert.Equal(315, crane.lumberJoint1.transform.localEulerAngles.x, 3);
    }

    [Fact]
    public void LogInTheJawsIsGrabbedAndASecondIsIgnored()
    {
        var center = Add<JawCenterScript>("JawCenterTrigger");
        center.LeftJaw = Obj("LeftJaw");
        center.RightJaw = Obj("RightJaw");
        center.arrow = Obj("Arrow");
        foreach (GameObject jaw in new[] { center.LeftJaw, center.RightJaw })
        {
            // Each jaw has two box colliders with the first disabled. A caught log is expected to
            // swap which one is enabled.
            jaw.AddComponent<BoxCollider>().enabled = false;
            jaw.AddComponent<BoxCollider>();
        }
        GameObject jawCenter = Obj("JawCenter");
        // The grabbed log must end up parented to this object but sitting at newLog's position.
        jawCenter.transform.position = new Vector3(0, 5, 0);
        var handler = Add<LoghandlerScript>("LogHandler");
        handler.newLog = Obj("newLog");
        handler.newLog.transform.position = new Vector3(1, 6, 2);
        Obj("LumberJack").AddComponent<Rigidbody>().isKinematic = true;
        Collider[] logs = { Body("Log"), Body("Log") };
        foreach (Collider log in logs)
        {
            log.gameObject.AddComponent<ConstantForce>();
            log.gameObject.AddComponent<Rigidbody>();
        }
        Frames(1);
        // A Player-tagged body leaves the arrow shown. A Log hides it.
        center.gameObject.SendMessage("OnTriggerEnter", Body("Player"));
        Assert.True(center.arrow.activeSelf);
        center.gameObject.SendMessage("OnTriggerEnter", logs[0]);
        Assert.All(new[] { center.LeftJaw, center.RightJaw }, jaw => Assert.Equal(new[] { true, false }, System.Array.ConvertAll(jaw.GetComponents<BoxCollider>(), c => c.enabled)));
        Assert.False(center.arrow.activeSelf);

        handler.gameObject.SendMessage("OnTriggerEnter", logs[0]);
        // The second log arrives while the first is held, and it must stay free with its
        // Rigidbody.
        handler.gameObject.SendMessage("OnTriggerEnter", logs[1]);
        // One frame runs before the removed components are checked.
        Frames(1);
        Assert.Same(jawCenter.transform, logs[0].transform.parent);
        Assert.Equal(new Vector3(1, 6, 2), logs[0].transform.position);
        Assert.True(logs[0].isTrigger);
        Assert.Null(logs[0].GetComponent<ConstantForce>());
        Assert.Null(logs[0].GetComponent<Rigidbody>());
        // Grabbing also makes the LumberJack rigidbody dynamic.
        Assert.False(GameObject.Find("LumberJack").GetComponent<Rigidbody>().isKinematic);
        Assert.Null(logs[1].transform.parent);
        Assert.NotNull(logs[1].GetComponent<Rigidbody>());
    }

    [Fact]
    public void LumberJackTakesTheChosenBusColour()
    {
        // 0 leaves SelectedBus unset, 3 picks a listed colour and 7 matches none.
        foreach (int bus in new[] { 0, 3, 7 })
        {
            EngineHost.Reset();
            if (bus > 0)
            {
                PlayerPrefs.SetInt("SelectedBus", bus);
            }
            var paint = Add<LumberJackColorScript>("LumberJack");
            paint.bus1Mat = new Material { color = new Color(1, 0, 0) };
            paint.bus2Mat = new Material { color = new Color(0, 1, 0) };
            paint.bus3Mat = new Material { color = new Color(0, 0, 1) };
            paint.bus4Mat = new Material { color = new Color(1, 1, 0) };
            MeshRenderer[] renderers = { Add<MeshRenderer>("Body"), Add<MeshRenderer>("Door"), Add<MeshRenderer>("Roof") };
            paint.busMat = renderers[0].gameObject;
            paint.busMat1 = renderers[1].gameObject;
            paint.busMat2 = renderers[2].gameObject;
            Frames(1);
            // Unset uses bus1Mat, 3 uses bus3Mat, and 7 expects the default colour on all three
            // renderers.
            Color expected = bus == 0 ? paint.bus1Mat.color : bus == 3 ? paint.bus3Mat.color : default;
            Assert.All(renderers, r => Assert.Equal(expected, r.material.color));
        }
    }

    [Fact]
    public void VehicleManagerShowsTheChosenBus()
    {
        // SelectedBus is one-based. 2 selects index 1, which becomes the static SelectedVehicle
        // and the only vehicle shown.
        PlayerPrefs.SetInt("SelectedBus", 2);
        var manager = Add<MyVehicleManagerScript>("VehicleManager");
        manager.Vehicles = new[] { Hidden("Bus1"), Hidden("Bus2") };
        Frames(1);
        Assert.Same(manager.Vehicles[1], MyVehicleManagerScript.SelectedVehicle);
        Assert.Equal(new[] { false, true }, Shown(manager.Vehicles));
    }
}
