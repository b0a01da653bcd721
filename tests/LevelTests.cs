/*
 * Each test builds a level through the SceneTest helpers, runs frames on the EngineHost clock and
 * asserts on dialogs, game buttons, the clock text, PlayerPrefs and Time.timeScale. Level gives
 * the GameplayScript; Add, Obj and Hidden create further objects in the same scene before the
 * first frame, so their scripts wake together. GameplayScript.isGameStarted is static and shared
 * by every objective dialog, so a test that clicks several of them resets it between clicks.
 */
using EVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The level clock, its dialogs, the win camera and the pause menu.
/// </summary>
public class LevelTests : SceneTest
{
    /// <summary>
    /// The level 4 dialog starts the clock and shows the pause button but leaves all three game
    /// buttons hidden; the other dialogs show buttons too.
    /// </summary>
    [Fact]
    public void ObjectiveDialogsKeepButtonsHiddenUntilOkStartsTheClock()
    {
        GameplayScript gameplay = Level();
        VehicleCameraController camera = Add<VehicleCameraController>("VehicleCamera");
        var level1 = Add<ObjectiveDialogScript>("Objective1");
        var level2 = Add<ObjectiveDialogScriptLevel2>("Objective2");
        var level3 = Add<ObjectiveDialogScriptLevel3>("Objective3");
        var level4 = Add<ObjectiveDialogScriptLevel4>("Objective4");
        level1.ObjectiveDialog = Obj("Dialog1");
        level2.ObjectiveDialog = Obj("Dialog2");
        level3.ObjectiveDialog = Obj("Dialog3");
        level4.ObjectiveDialog = Obj("Dialog4");
        level2.limberCom = Obj("limberCom").transform;
        level3.TruckPivot = Obj("TruckPivot");
        level4.PauseButton = Hidden("PauseButton");
        Frames(1);
        Assert.Equal(new[] { false, false, false }, Shown(gameplay.GameButtons));

        level4.OkButtonClicked();
        Assert.True(GameplayScript.isGameStarted);
        Assert.True(level4.PauseButton.activeSelf);
        Assert.False(level4.ObjectiveDialog.activeSelf);
        Assert.Equal(new[] { false, false, false }, Shown(gameplay.GameButtons));

        // Cleared so the next click is seen setting it again rather than finding it still true.
        GameplayScript.isGameStarted = false;
        level2.OkButtonClicked();
        Assert.True(GameplayScript.isGameStarted);
        Assert.Same(level2.limberCom, camera.target);
        Assert.False(level2.ObjectiveDialog.activeSelf);
        // The same layout as Controls 1 in ControlLayoutsHideTheirButtons.
        Assert.Equal(new[] { true, true, false }, Shown(gameplay.GameButtons));

        // Hiding the buttons again lets the next assert see only what the next dialog shows.
        gameplay.HideGameButtons();
        GameplayScript.isGameStarted = false;
        level3.OkButtonClicked();
        Assert.True(GameplayScript.isGameStarted);
        Assert.Same(level3.TruckPivot.transform, camera.target);
        Assert.False(level3.ObjectiveDialog.activeSelf);
        Assert.True(gameplay.GameButtons[0].activeSelf);

        gameplay.HideGameButtons();
        GameplayScript.isGameStarted = false;
        level1.OkButtonClicked();
        Assert.True(GameplayScript.isGameStarted);
        Assert.False(level1.ObjectiveDialog.activeSelf);
        Assert.True(gameplay.GameButtons[0].activeSelf);
    }

    [Fact]
    public void PauseStopsTheClockAndResumeRunsItOn()
    {
        GameplayScript gameplay = Level(60);
        var objective = Add<ObjectiveDialogScript>("Objective");
        objective.ObjectiveDialog = Obj("Dialog");
        var pause = Add<PauseMenuScript>("PauseMenuController");
        pause.PauseMenu = Hidden("PauseMenu");
        Frames(1);
        objective.OkButtonClicked();
        // Two frames of 0.5 s take the 60 s clock to 59, shown as "0 : 59".
        Frames(2, 0.5f);
        Assert.Equal("0 : 59", gameplay.TimeText.text);

        pause.PauseButtonClicked();
        // While paused, four more frames leave the clock text unchanged.
        Frames(4, 0.5f);
        Assert.True(pause.PauseMenu.activeSelf);
        Assert.Equal("0 : 59", gameplay.TimeText.text);

        pause.ResumeButtonClicked();
        // 59 minus 0.5 s is 58.5, which reads "0 : 58", so the seconds are cut, not rounded.
        Frames(1, 0.5f);
        Assert.False(pause.PauseMenu.activeSelf);
        Assert.Equal("0 : 58", gameplay.TimeText.text);
    }

    [Fact]
    public void ClockCountsDownAndFailsTheLevelAtZero()
    {
        GameplayScript gameplay = Level(61);
        var objective = Add<ObjectiveDialogScript>("Objective");
        objective.ObjectiveDialog = Obj("Dialog");
        Frames(1);
        Assert.NotNull(GameObject.Find("Wood_transport(Clone)"));
        // Until OK is clicked the clock text stays empty, however many frames run.
        Frames(3);
        Assert.Equal("", gameplay.TimeText.text);

        objective.OkButtonClicked();
        Frames(1, 0.5f);
        // 61 minus 0.5 is 60.5, shown as "1 : 00".
        Assert.Equal("1 : 00", gameplay.TimeText.text);
        Frames(1, 52);
        // 60.5 minus 52 is 8.5, shown as "0 : 08".
        Assert.Equal("0 : 08", gameplay.TimeText.text);
        Frames(1, 8.5f);
        // This frame takes the clock to exactly 0, yet the fail dialog appears only on the frame
        // after.
        Assert.False(gameplay.GameFailDialog.activeSelf);

        Frames(1);
        Assert.True(GameObject.Find("LevelFailSound").GetComponent<AudioSource>().isPlaying);
        Assert.True(gameplay.GameFailDialog.activeSelf);
        Assert.Equal(new[] { false, false, false }, Shown(gameplay.GameButtons));
        // A failed level slows time to 0.01 rather than stopping it; a completed one sets 0.
        Assert.Equal(0.01f, Time.timeScale);
    }

    [Fact]
    public void CompletePaysTheLevelsCashAndUnlocksOnlyFromTheHighestLevel()
    {
        GameplayScript gameplay = null;
        // Both builders make the same level, so only the scene name and the prefs differ between
        // the two completions.
        SceneRegistry.Register("Level3", () => gameplay = Level());
        SceneRegistry.Register("Bonus", () => gameplay = Level());
        PlayerPrefs.SetInt("UserCash", 500);
        PlayerPrefs.SetInt("totalLevels", 3);
        PlayerPrefs.SetInt("CurrentLevel", 3);
        Application.LoadLevel("Level3");
        Frames(1);
        gameplay.ShowGameComplete();
        Assert.True(GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().isPlaying);
        Assert.True(gameplay.GameCompleteDialog.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("AdMob interstitial", Printed);
        // CurrentLevel 3 equals totalLevels 3, so completing unlocks one more level; the cash goes
        // from 500 to 3500, a reward of 3000.
        Assert.Equal(4, PlayerPrefs.GetInt("totalLevels"));
        Assert.Equal(3500, PlayerPrefs.GetInt("UserCash"));

        // A level below the highest unlocked one unlocks nothing; a scene that is no LevelN pays
        // nothing.
        PlayerPrefs.SetInt("CurrentLevel", 2);
        Application.LoadLevel("Bonus");
        Frames(1);
        gameplay.ShowGameComplete();
        Assert.Equal(4, PlayerPrefs.GetInt("totalLevels"));
        Assert.Equal(3500, PlayerPrefs.GetInt("UserCash"));
    }

    [Fact]
    public void WinCameraTurnsAboutItsUpAxisThenCompletesTheLevel()
    {
        GameplayScript gameplay = Level();
        var winCamera = Add<RotateCamera>("WinCamera");
        winCamera.transform.eulerAngles = new Vector3(10, 30, 5);
        // During the first ten frames only the y angle changes; x and z stay as set.
        Frames(10);
        Assert.Equal(10, winCamera.transform.eulerAngles.x, 3);
        Assert.Equal(5, winCamera.transform.eulerAngles.z, 3);
        Assert.True(winCamera.transform.eulerAngles.y > 30);
        Assert.False(gameplay.GameCompleteDialog.activeSelf);
        // The complete dialog appears between the tenth and the twenty-first frame.
        Frames(11);
        Assert.True(gameplay.GameCompleteDialog.activeSelf);
    }

    [Fact]
    public void ControlLayoutsHideTheirButtons()
    {
        GameplayScript gameplay = Level();
        Frames(1);
        // Row controls − 1 is the layout for that Controls value: 3 hides every button and 4 shows
        // all three.
        bool[][] expected =
        {
            new[] { true, true, false },
            new[] { false, false, true },
            new[] { false, false, false },
            new[] { true, true, true },
        };
        for (int controls = 1; controls <= 4; controls++)
        {
            PlayerPrefs.SetInt("Controls", controls);
            gameplay.ShowGameButtons();
            Assert.Equal(expected[controls - 1], Shown(gameplay.GameButtons));
        }
    }
}
