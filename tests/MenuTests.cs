/*
 * Checks the main menu, its rating and exit dialogs, the slideshow, both level selection scripts
 * and the level complete and fail dialogs, each on a fresh engine. Each test builds only the
 * objects its script reads and runs frames. It then checks active flags, PlayerPrefs,
 * Time.timeScale, the loaded scene name and the console output. MainMenu is either called directly
 * or registered with SceneRegistry, so that Application.LoadLevel("MainMenu") rebuilds the menu
 * and points the menu field at the new script.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu, level selection and the end-of-level dialogs.
/// </summary>
public class MenuTests : SceneTest
{
    /// <summary>
    /// Every MainMenu call sets this again, so after a registered reload it refers to the newest
    /// scene's script.
    /// </summary>
    private MainMenuScriptNew menu;

    private void MainMenu()
    {
        menu = Add<MainMenuScriptNew>("Canvas");
        // The buttons start hidden and the dialogs active, so the later asserts of shown buttons
        // and hidden dialogs can only pass if the script sets them itself.
        menu.MainMenuButtons = Hidden("MainMenuButtons");
        menu.RateUsDialog = Obj("RateUsDialog");
        menu.ExitDialog = Obj("ExitDialog");
        // An AdMob object is present because the exit test expects an interstitial to be printed.
        Add<GoogleMobileAdsDemoScript>("AdMob");
    }

    [Fact]
    public void MenuStartHidesTheDialogsAndAsksForARatingEveryThirdStartUntilRated()
    {
        // Registering the builder lets each LoadLevel below rebuild the whole menu, so every pass
        // counts as a new start.
        SceneRegistry.Register("MainMenu", MainMenu);
        // Set to 0 so the final assert shows that the menu restores normal time.
        Time.timeScale = 0;
        bool[] rateShown = new bool[6];
        for (int start = 1; start <= 6; start++)
        {
            if (start == 4)
            {
                // Marking the game rated before the fourth start means the sixth start, the next
                // multiple of three, must not show the dialog.
                PlayerPrefs.SetInt("AlreadyRated", 1);
            }
            Application.LoadLevel("MainMenu");
            Frames(1);
            rateShown[start - 1] = menu.RateUsDialog.activeSelf;
        }
        // Only index 2, the third start, may show the dialog.
        Assert.Equal(new[] { false, false, true, false, false, false }, rateShown);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Advertisement.isInitialized);
        Assert.False(menu.ExitDialog.activeSelf);
        Assert.True(menu.MainMenuButtons.activeSelf);
    }

    [Fact]
    public void LikeStoresTheRatingAndOpensTheStoreLaterJustCloses()
    {
        MainMenu();
        Frames(1);
        menu.ShowRateDialog();
        menu.LaterButtonClicked();
        Assert.False(menu.RateUsDialog.activeSelf);
        // Later must leave AlreadyRated unset, which GetInt reads as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("AlreadyRated"));

        menu.ShowRateDialog();
        Assert.False(menu.MainMenuButtons.activeSelf);
        menu.LikeButtonClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
        Assert.False(menu.RateUsDialog.activeSelf);
        Assert.True(menu.MainMenuButtons.activeSelf);
        // Like is expected to print a request for the store's app page through OpenURL.
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", Printed);
    }

    [Fact]
    public void BackKeyOrQuitShowsAnAdAndTheExitDialog()
    {
        MainMenu();
        Frames(1);
        EngineHost.Press(KeyCode.Escape);
        Frames(1);
        Assert.True(menu.ExitDialog.activeSelf);
        Assert.False(menu.MainMenuButtons.activeSelf);
        Assert.Contains("AdMob interstitial", Printed);
        menu.NoButtonClicked();
        Assert.False(menu.ExitDialog.activeSelf);
        Assert.True(menu.MainMenuButtons.activeSelf);

        // A further frame after No must leave the dialog closed.
        Frames(1);
        Assert.False(menu.ExitDialog.activeSelf);
        menu.QuitButtonClicked();
        Assert.True(menu.ExitDialog.activeSelf);
        // Quit only opens the dialog. Because "Application.Quit" contains "Quit", this proves that
        // nothing quit-related was printed before Yes.
        Assert.DoesNotContain("Quit", Printed);
        menu.YesButtonClicked();
        Assert.Contains("Application.Quit", Printed);
    }

    [Fact]
    public void MenuButtonsStoreTheModeAndLoadTheirScenes()
    {
        MainMenu();
        Frames(1);
        menu.MoreAppsButtonClicked();
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=", Printed);
        menu.PlayButtonClicked();
        // Play stores mode 1 and opens level selection. Free mode stores 0 and opens the
        // environment scene under the name used here.
        Assert.Equal(1, PlayerPrefs.GetInt("ModeSelection"));
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        menu.FreeModeButtonClicked();
        Assert.Equal(0, PlayerPrefs.GetInt("ModeSelection"));
        Assert.Equal("Evnironment Selection", Application.loadedLevelName);
    }

    [Fact]
    public void SlideshowShowsOneImageEverySixSecondsAndLoops()
    {
        var slideshow = Add<MainMenuAnimationScript>("Slideshow");
        GameObject[] images = { Obj("img1"), Obj("img2"), Obj("img3"), Obj("img4") };
        slideshow.img1 = images[0];
        slideshow.img2 = images[1];
        slideshow.img3 = images[2];
        slideshow.img4 = images[3];
        int[] shown = new int[5];
        for (int slide = 0; slide < 5; slide++)
        {
            // Every frame lasts one second. The first sample comes after 1 s and the rest follow 6
            // s apart, at 7, 13, 19 and 25 s, so the fifth sample shows the loop back to img1.
            Frames(slide == 0 ? 1 : 6, 1);
            Assert.Single(images, go => go.activeSelf);
            // FindIndex plus one turns the single active image into its 1-based number.
            shown[slide] = System.Array.FindIndex(images, go => go.activeSelf) + 1;
        }
        Assert.Equal(new[] { 1, 2, 3, 4, 1 }, shown);
    }

    /// <summary>
    /// Builds the click sound and a disabled Loading image beside the chosen script, so a click can
    /// be seen to play the sound and enable the image.
    /// </summary>
    private static T LevelSelection<T>() where T : Component, new()
    {
        Add<AudioSource>("buttonclick");
        Add<Image>("Loading").enabled = false;
        return Add<T>("Canvas");
    }

    [Fact]
    public void LevelSelectionUnlocksTotalLevelsAndLoadsTheBusChoice()
    {
        var selection = LevelSelection<LevelSelectionScript>();
        selection.locks = Enumerable.Range(1, 15).Select(i => Obj("Lock" + i)).ToArray();
        PlayerPrefs.SetInt("totalLevels", 3);
        Frames(1);
        // With totalLevels 3, locks 0 to 2 are hidden and locks 3 to 14 stay shown.
        Assert.Equal(Enumerable.Range(0, 15).Select(i => i >= 3), Shown(selection.locks));

        AudioSource click = GameObject.Find("buttonclick").GetComponent<AudioSource>();
        Image loading = GameObject.Find("Loading").GetComponent<Image>();
        selection.LevelButtonClicked(4);
        Assert.True(click.isPlaying);
        Assert.True(loading.enabled);
        // Button index 4 stores level 5, so CurrentLevel is one-based.
        Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal("BusSelection", Application.loadedLevelName);

        // A new set of objects is built for the back-button check after the level button has
        // loaded another scene.
        selection = LevelSelection<LevelSelectionScript>();
        click = GameObject.Find("buttonclick").GetComponent<AudioSource>();
        selection.BackButtonClicked();
        Assert.True(click.isPlaying);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ScrollLevelSelectionLoadsTheEnvironmentChoice()
    {
        var selection = LevelSelection<LevelSelectionScriptScroll>();
        Frames(1);
        selection.LevelButtonClicked(1);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        // Index 1 stores level 2 here as well, but this script opens Environment Selection rather
        // than BusSelection.
        Assert.Equal("Environment Selection", Application.loadedLevelName);

        selection = LevelSelection<LevelSelectionScriptScroll>();
        selection.BackButtonClicked();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void CompleteDialogGoesToTheNextLevelUpToTenThenHome()
    {
        var complete = Add<GameCompleteScript>("GameCompleteDialog");
        Time.timeScale = 0;
        PlayerPrefs.SetInt("CurrentLevel", 3);
        complete.NextButtonClicked();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel"));
        // Next adds one to CurrentLevel and loads the scene named Level plus that number, so 3
        // gives Level4.
        Assert.Equal("Level4", Application.loadedLevelName);

        PlayerPrefs.SetInt("CurrentLevel", 10);
        complete.NextButtonClicked();
        Assert.Equal(11, PlayerPrefs.GetInt("CurrentLevel"));
        // Past level 10, Next still stores 11 but returns to MainMenu.
        Assert.Equal("MainMenu", Application.loadedLevelName);

        // Loading Level4 first makes the MainMenu assert prove that Home changed the scene.
        Application.LoadLevel("Level4");
        Time.timeScale = 0;
        complete.HomeButtonClicked();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void FailDialogRestartsTheSceneOrGoesHome()
    {
        GameFailScript fail = null;
        int builds = 0;
        SceneRegistry.Register("MainMenu", () => { });
        // Each build is counted and replaces fail with the new dialog script, so after the restart
        // the Home check uses the rebuilt one.
        SceneRegistry.Register("Level2", () => { builds++; fail = Add<GameFailScript>("GameFailDialog"); });
        Application.LoadLevel("Level2");
        // A small non-zero scale checks that Restart sets it back to exactly 1.
        Time.timeScale = 0.01f;
        fail.RestartButtonClicked();
        // The first load is build 1, so 2 means Restart reloaded the current scene once.
        Assert.Equal(2, builds);
        Assert.Equal("Level2", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);

        Time.timeScale = 0.01f;
        fail.HomeButtonClicked();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
