// The example run. With no engine here, it does the engine's part and no more: it builds the scenes
// "MainMenu", "LevelSelection" and "Level1" in code, with only the objects and links their scripts
// use, and plays them as a new player would, printing what the screen shows at each step.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The static fields keep the components each builder creates, so Main can click and inspect them
/// after a scene loads. LoadLevel marks the previous scene's objects destroyed but does not clear
/// these fields, so each one is read only while its scene is loaded. Loading a scene again runs its
/// builder again, which replaces the references.
/// </summary>
class Program
{
    static MainMenuScriptNew menu;
    static MainMenuAnimationScript slideshow;
    static LevelSelectionScript levelSelection;
    static GameplayScript gameplay;
    static ObjectiveDialogScript objective;
    static GameCompleteScript complete;
    static GameObject truck;
    static GameObject bay;

    static void Main()
    {
        // The registration order is the index LoadLevel(int) uses: MainMenu 0, LevelSelection 1,
        // Level1 2.
        SceneRegistry.Register("MainMenu", BuildMainMenu);
        SceneRegistry.Register("LevelSelection", BuildLevelSelection);
        SceneRegistry.Register("Level1", BuildLevel1);

        // LoadLevel runs the builder at once, so menu and slideshow are set when it returns; the
        // new scripts' Awake and Start run only in the next Frame call.
        Application.LoadLevel("MainMenu");
        // Ten frames of 0.1 s advance Time.time by one second at timeScale 1.
        Frames(10);
        Show("Main menu", menu.MainMenuButtons, menu.RateUsDialog, menu.ExitDialog, slideshow.img1, slideshow.img2);
        Console.WriteLine("> Play");
        menu.PlayButtonClicked();
        Frames(1);
        // An inactive lock counts as an open level; BuildLevelSelection creates fifteen locks, all
        // active.
        Console.WriteLine($"Level selection: {levelSelection.locks.Count(l => !l.activeSelf)} level open, {levelSelection.locks.Count(l => l.activeSelf)} locked");
        Console.WriteLine("> Level 1");
        levelSelection.LevelButtonClicked(0);
        int level = PlayerPrefs.GetInt("CurrentLevel");
        // Loading a name that was never registered clears the scene and builds nothing
        // (loadedLevel becomes −1), so the scene is reloaded by the stored CurrentLevel; only
        // "Level1" has a builder.
        Console.WriteLine($"Scene \"{Application.loadedLevelName}\" is not part of this code: Level{level} loads in its place");
        Application.LoadLevel("Level" + level);

        Frames(1);
        Show("Level 1", objective.ObjectiveDialog, gameplay.GameButtons[0], gameplay.GameButtons[1], gameplay.GameButtons[2]);
        Console.WriteLine("> OK");
        objective.OkButtonClicked();
        // Thirty frames of 0.1 s give the three seconds in the label.
        Frames(30);
        Show("Level 1 after 3 s, clock " + gameplay.TimeText.text, objective.ObjectiveDialog, gameplay.GameButtons[0], gameplay.GameButtons[1], gameplay.GameButtons[2]);
        Console.WriteLine("> The truck drives into the finish bay");
        // There is no physics, so entering the trigger is a direct OnTriggerEnter on the bay's
        // scripts, passing the truck's BoxCollider, whose object is tagged "Player".
        bay.SendMessage("OnTriggerEnter", truck.GetComponent<Collider>());
        // Waits at most 100 frames (ten seconds before timeScale) for the complete dialog,
        // stopping on the first frame it is shown.
        for (int frame = 0; frame < 100 && !gameplay.GameCompleteDialog.activeSelf; frame++)
        {
            Frames(1);
        }
        Show("Level 1, clock " + gameplay.TimeText.text, gameplay.GameCompleteDialog, gameplay.GameFailDialog);
        Console.WriteLine($"Truck parked at {truck.transform.position}; UserCash {PlayerPrefs.GetInt("UserCash")}, totalLevels {PlayerPrefs.GetInt("totalLevels")}");
        Console.WriteLine("> Home");
        complete.HomeButtonClicked();
        Frames(1);
        Show("Main menu", menu.MainMenuButtons, menu.RateUsDialog, menu.ExitDialog);
    }

    /// <summary>
    /// Each frame is 0.1 s multiplied by Time.timeScale, so once a script sets timeScale to 0,
    /// Time.time stops and Invokes counted on it never come due.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineHost.Frame(0.1f);
        }
    }

    static void Show(string screen, params GameObject[] objects)
    {
        // Uses activeInHierarchy, so an object under a hidden parent counts as hidden even when
        // its own flag is on.
        string shown = string.Join(", ", objects.Where(go => go.activeInHierarchy).Select(go => go.name));
        string hidden = string.Join(", ", objects.Where(go => !go.activeInHierarchy).Select(go => go.name));
        Console.WriteLine($"{screen}: shown {shown}; hidden {hidden}");
    }

    /// <summary>
    /// A new GameObject joins the currently loaded scene; parenting keeps its world position, which
    /// is the origin for a fresh object, so the child sits exactly on its parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        return go;
    }

    static void BuildMainMenu()
    {
        menu = Obj("Canvas").AddComponent<MainMenuScriptNew>();
        menu.MainMenuButtons = Obj("MainMenuButtons");
        menu.RateUsDialog = Obj("RateUsDialog");
        menu.ExitDialog = Obj("ExitDialog");
        slideshow = Obj("Slideshow").AddComponent<MainMenuAnimationScript>();
        slideshow.img1 = Obj("img1");
        slideshow.img2 = Obj("img2");
        slideshow.img3 = Obj("img3");
        slideshow.img4 = Obj("img4");
        Obj("AdMob").AddComponent<GoogleMobileAdsDemoScript>();
    }

    static void BuildLevelSelection()
    {
        levelSelection = Obj("Canvas").AddComponent<LevelSelectionScript>();
        levelSelection.locks = Enumerable.Range(1, 15).Select(i => Obj("Lock" + i)).ToArray();
        Obj("buttonclick").AddComponent<AudioSource>();
        Obj("Loading").AddComponent<Image>().enabled = false;
    }

    static void BuildLevel1()
    {
        gameplay = Obj("Gameplay").AddComponent<GameplayScript>();
        gameplay.LevelTime = 120;
        gameplay.TimeText = Obj("TimeText").AddComponent<Text>();
        gameplay.GameButtons = new[] { Obj("SteeringButtons"), Obj("Pedals"), Obj("TiltButton") };
        gameplay.GameCompleteDialog = Obj("GameCompleteDialog");
        // Both dialogs start hidden, so the first Show lists them as hidden until a script opens
        // one.
        gameplay.GameCompleteDialog.SetActive(false);
        complete = gameplay.GameCompleteDialog.AddComponent<GameCompleteScript>();
        gameplay.GameFailDialog = Obj("GameFailDialog");
        gameplay.GameFailDialog.SetActive(false);
        Obj("LevelFailSound").AddComponent<AudioSource>();
        Obj("LevelCompleteSound").AddComponent<AudioSource>();
        objective = Obj("Objective").AddComponent<ObjectiveDialogScript>();
        objective.ObjectiveDialog = Obj("ObjectiveDialog");
        Obj("AdMob").AddComponent<GoogleMobileAdsDemoScript>();

        // Tagged "Player", the tag the trigger scripts compare against; the BoxCollider is what
        // GetComponent<Collider> returns.
        truck = Obj("Truck", null, "Player");
        truck.AddComponent<BoxCollider>();
        truck.AddComponent<Rigidbody>();
        bay = Obj("FinishBay");
        bay.transform.position = new Vector3(40, 0, 25);
        bay.transform.eulerAngles = new Vector3(0, 90, 0);
        // The marker is parented after the bay is moved, so it keeps world position (40, 0, 25)
        // with a localPosition of zero.
        Obj("BayMarker", bay);
        FinalPositionScriptLumberTransport finish = bay.AddComponent<FinalPositionScriptLumberTransport>();
        finish.parkingImage = Obj("ParkingBar").AddComponent<Image>();
        // The parking bar and the parking camera start hidden while MainCamera stays active.
        finish.parkingImage.gameObject.SetActive(false);
        finish.MainCamera = Obj("MainCamera");
        finish.ParkingCamera = Obj("ParkingCamera");
        finish.ParkingCamera.SetActive(false);
    }
}
