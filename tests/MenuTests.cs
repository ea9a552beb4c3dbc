/*
 * Covers the start menu through clicks and key presses: starting a level or an endless run, the
 * settings panel, the music and sound switches with their saved states, and the exit layer.
 * Several tests set preferences and then reload MainScene to check what the scene reads back when
 * it starts.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    private static AudioSource Source(string field) { return Player.Private<AudioSource>(AudioManger.Instance, field); }

    [Fact]
    public void LevelStartHidesTheMenuAndShowsTheSlider()
    {
        Player.Start();
        PlayerPrefs.SetInt("HightestScore", 7);
        // The score is read as the scene loads, so the pref must be set before the reload.
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
        Player.Frame();
        Assert.Equal("7", Player.Text("Score"));

        Player.Click("StartBtnLevel");
        // Alpha 0 with blocksRaycasts off hides the menu and stops it from catching clicks.
        Assert.Equal(0, Player.Alpha("StartLayer"));
        Assert.False(Player.Find("StartLayer").GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.Null(Player.Find("IconPush"));
        Assert.NotNull(Player.Find("slider"));
        Assert.Equal(0, Player.Alpha("DiamondLayer"));
        Assert.False(GameData.Instance.m_isGameOver);
        // The bridge log shows the tap recorded under the level label.
        Assert.Contains("TJCustomEvent(zltq_tap_home, level)", AndroidActivity.Calls);
        Assert.Equal("bgmLevel", Source("m_audioSourceBGM").clip.name);
        Assert.True(Source("m_audioSourceBGM").isPlaying);
    }

    [Fact]
    public void EndlessStartLoadsTheEndlessScene()
    {
        Player.Start();
        Player.Click("StartBtnEndless");
        Assert.NotNull(Player.Find("EndlessGameCtrl"));
        Assert.Null(Player.Find("StartLayer"));
        // Unity's overloaded == treats a destroyed object as null, which Assert.Null would not
        // catch, so the old layer's instance is checked this way.
        Assert.True(StartLayer.Instance == null);
        Assert.Equal(GameData.GameMode.EndlessMode, GameData.Instance.m_gameMode);
        Assert.Contains("TJCustomEvent(zltq_tap_home, unlimited)", AndroidActivity.Calls);
        Assert.Equal("bgmEndless", Source("m_audioSourceBGM").clip.name);
        Assert.NotNull(Player.Find("ball0(Clone)"));
    }

    [Fact]
    public void SettingsPanelOpensAndClosesWithTheButtonTurning()
    {
        Player.Start();
        Player.Click("SettingBtn");
        // Eight frames finish the opening: setBg reaches scale 1 and the button has turned 180
        // degrees.
        Player.Frame(8);
        Assert.Equal(1f, Player.Find("setBg").transform.localScale.x, 3);
        Assert.Equal(180f, Player.Find("SettingBtn").transform.localEulerAngles.z, 3);
        Player.Click("SettingBtn");
        Player.Frame(8);
        Assert.Equal(0f, Player.Find("setBg").transform.localScale.x, 3);
        Assert.Equal(0f, Player.Find("SettingBtn").transform.localEulerAngles.z, 3);
    }

    [Fact]
    public void MusicAndSoundSwitchesMutePersistAndAreRestoredOnReload()
    {
        Player.Start();
        Player.Click("musicBtn");
        Player.Click("soundBtn");
        Assert.True(Source("m_audioSourceBGM").mute);
        Assert.True(Source("m_audioSource").mute);
        Assert.True(Source("m_audioSourceAssist").mute);
        // A stored value of 1 marks a switch as muted. The sound switch mutes both the main and
        // the assist source.
        Assert.Equal(1, PlayerPrefs.GetInt("MusicStatus", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("SoundStatus", 0));

        UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
        Player.Frame();
        // The P sprites show the muted state read back from prefs after the reload.
        Assert.Equal("musicBtnP", Player.Find("musicBtn").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("soundBtnP", Player.Find("soundBtn").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.True(Source("m_audioSourceBGM").mute);
        Assert.True(Source("m_audioSource").mute);

        Player.Click("musicBtn");
        Assert.False(Source("m_audioSourceBGM").mute);
        // Only the music comes back; sound stays muted.
        Assert.True(Source("m_audioSource").mute);
        Assert.Equal("musicBtnN", Player.Find("musicBtn").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // The default of 1 here means the 0 must have been written.
        Assert.Equal(0, PlayerPrefs.GetInt("MusicStatus", 1));
    }

    [Fact]
    public void ExitLayerContinueHidesItAndExitQuits()
    {
        Player.Start(RuntimePlatform.WindowsPlayer);
        EngineHost.PressKey(KeyCode.Escape);
        Player.Frame();
        // Escape while the menu shows brings ExitLayer up to full alpha.
        Assert.Equal(1, Player.Alpha("ExitLayer"));
        Player.Click("btnContinue");
        Assert.Equal(0, Player.Alpha("ExitLayer"));
        // Click reports false because the hidden layer's button cannot be clicked.
        Assert.False(EngineHost.Click(Player.Find("btnExit")));

        EngineHost.PressKey(KeyCode.Escape);
        Player.Frame();
        Player.Click("btnExit");
        // The engine host records the quit request, so the test can check it.
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void EscapeOpensTheExitLayerOnlyWhileTheMenuShows()
    {
        Player.Start(RuntimePlatform.Android);
        EngineHost.PressKey(KeyCode.Escape);
        Player.Frame();
        Assert.Equal(1, Player.Alpha("ExitLayer"));
        // On Android the exit path also asks the bridge whether it supports exit and opens the
        // exit_game ad, while still showing ExitLayer.
        Assert.Contains("isSupportExit()", AndroidActivity.Calls);
        Assert.Contains("openAd(exit_game)", AndroidActivity.Calls);

        // A second Start resets everything. Once a level is running, Escape leaves ExitLayer
        // hidden.
        Player.Start(RuntimePlatform.WindowsPlayer);
        Player.Click("StartBtnLevel");
        EngineHost.PressKey(KeyCode.Escape);
        Player.Frame();
        Assert.Equal(0, Player.Alpha("ExitLayer"));
    }
}
