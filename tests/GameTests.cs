/*
 * Plays through gems, the gold display, moving obstacles and sound. The tests read AudioManger's
 * private sources by reflection to see which source each call lands on. Touch reports contact
 * between an object and the Egg collider and then runs a frame, so the touch's effects are in
 * place for the asserts that follow.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Reads a private AudioSource field by name. A misspelt name gives a null FieldInfo and a
    /// NullReferenceException.
    /// </summary>
    private static AudioSource Source(string field) { return Player.Private<AudioSource>(AudioManger.Instance, field); }

    private static void Touch(string path)
    {
        // GameObject.Find returns only active objects, so both the target and Egg must be active
        // or the lookup yields null.
        EngineHost.Touch(Player.Find(path), Player.Find("Egg").GetComponent<Collider>());
        Player.Frame();
    }

    [Fact]
    public void DiamondLayerShowsTheGoldAndTheAnimationHidesItAfterASecond()
    {
        Player.Start();
        GoldManager.Instance.AddGold(5);
        Player.Frame();
        Assert.Equal("55", Player.Text("diaNum"));

        // The layer is hidden first, so the test can see that the animation brings it up by
        // itself.
        DiamondLayer.Instance.DisplayDiamondLayer(false);
        DiamondLayer.Instance.PlayAnimation();
        Player.Frame(15);
        Assert.Equal(1, Player.Alpha("DiamondLayer"));
        Assert.Equal(1f, Player.Find("DiaSprite").transform.localScale.x, 3);
        // Counting frames from PlayAnimation: the layer is still shown at 27 and is hidden, with
        // the sprite scaled to 0, by 33.
        Player.Frame(12);
        Assert.Equal(1, Player.Alpha("DiamondLayer"));
        Player.Frame(6);
        Assert.Equal(0, Player.Alpha("DiamondLayer"));
        Assert.Equal(0f, Player.Find("DiaSprite").transform.localScale.x, 3);
    }

    [Fact]
    public void TheBallTakesTheGemForOneGold()
    {
        Player.Start();
        Player.Click("StartBtnLevel");
        float angle = Player.Find("Gem").transform.localEulerAngles.y;
        // One frame is enough for the gem's spin to change its y angle.
        Player.Frame();
        Assert.NotEqual(angle, Player.Find("Gem").transform.localEulerAngles.y);

        Touch("Gem");
        Assert.Equal("star", Source("m_audioSource").clip.name);
        // Gold goes from 50 to 51 and the DiamondLayer comes up showing it. The gem is then
        // inactive or gone, so Find returns null.
        Assert.Equal(51, Player.Gold);
        Assert.Equal("51", Player.Text("diaNum"));
        Assert.Equal(1, Player.Alpha("DiamondLayer"));
        Assert.Null(Player.Find("Gem"));
    }

    [Fact]
    public void AfterGameOverTheGemStaysAndGivesNothing()
    {
        Player.Start();
        // No start button was clicked, so the game is still over and the touch is ignored: no
        // sound, no gold, and the gem stays.
        Touch("Gem");
        Assert.NotNull(Player.Find("Gem"));
        Assert.Equal(50, Player.Gold);
        Assert.Null(Source("m_audioSource").clip);
    }

    [Fact]
    public void ObstaclesAndTheGuideLoopBetweenTheirTwoPlaces()
    {
        Player.Start();
        // Including the frame Start runs, after 15 frames the guide finger sits at x = 200.
        Player.Frame(14);
        Assert.Equal(200f, Player.Find("NoviceGuide/finger").transform.localPosition.x, 1);
        Player.Frame(15);
        // 138 to -36 the short way: halfway after one second is 51, not 231.
        Assert.Equal(51f, Player.Find("SnapMove/snag").transform.localEulerAngles.z, 1);
        Assert.Equal(51f, Player.Find("SnagMoveDouble/snag2").transform.localEulerAngles.z, 1);
        Player.Frame(30);
        // Counting frames since Start: at 60 the danger snag is at x = 3 and the swinging snag at
        // 324 (that is, -36). At 150 the danger snag is back at 0 and snag1 at 138. At 240 the
        // danger snag is at 3 again.
        Assert.Equal(3f, Player.Find("DangerMove/snag").transform.localPosition.x, 1);
        Assert.Equal(324f, Player.Find("SnapMove/snag").transform.localEulerAngles.z, 1);
        Player.Frame(90);
        Assert.Equal(0f, Player.Find("DangerMove/snag").transform.localPosition.x, 1);
        Assert.Equal(138f, Player.Find("SnagMoveDouble/snag1").transform.localEulerAngles.z, 1);
        Player.Frame(90);
        Assert.Equal(3f, Player.Find("DangerMove/snag").transform.localPosition.x, 1);
    }

    [Fact]
    public void AudioPlaysOnceLoopsAndControlsTheMusic()
    {
        Player.Start();
        AudioManger audio = AudioManger.Instance;
        audio.OncePlay("star", 0.3f);
        Assert.Equal("star", Source("m_audioSource").clip.name);
        Assert.Equal(0.3f, Source("m_audioSource").volume);
        Assert.False(Source("m_audioSource").loop);
        // Twenty frames outlast the star clip, so the one-shot source has stopped playing.
        Player.Frame(20);
        Assert.False(Source("m_audioSource").isPlaying);

        // LoopPlay reuses the main effects source and sets it to loop, replacing the star clip.
        audio.LoopPlay("bgmEndless");
        Assert.True(Source("m_audioSource").loop);
        Assert.Equal("bgmEndless", Source("m_audioSource").clip.name);

        audio.LoopPlayBGM("bgmLevel", 0.5f);
        AudioSource bgm = Source("m_audioSourceBGM");
        Assert.True(bgm.isPlaying && bgm.loop && bgm.clip.name == "bgmLevel");
        // Pause, Play and Stop act on the BGM source, as the isPlaying checks show.
        audio.Pause();
        Assert.False(bgm.isPlaying);
        audio.Play();
        Assert.True(bgm.isPlaying);
        audio.Stop();
        Assert.False(bgm.isPlaying);
    }

    /// <summary>A script that plays a sound as it wakes, placed before AudioManger in the scene.</summary>
    private class EarlySound : MonoBehaviour
    {
        void Awake() { AudioManger.Instance.OncePlay("star"); }
    }

    [Fact]
    public void ASoundPlayedBeforeAudioMangerWakesPlaysOnTheScenesSource()
    {
        // EarlySound is created before the scene's objects, so its Awake reaches
        // AudioManger.Instance before AudioManger itself wakes. The clip still ends up on the
        // scene's m_audioSource.
        Player.Start(RuntimePlatform.Android, typeof(EarlySound));
        Assert.Equal("star", Source("m_audioSource").clip.name);
    }

    [Fact]
    public void UnknownClipsPlayNothingAndABusyMainSourceHandsOverToTheAssist()
    {
        Player.Start();
        AudioManger audio = AudioManger.Instance;
        // A name with no matching clip leaves both sources with a null clip instead of failing.
        audio.OncePlay("boom");
        audio.LoopPlayBGM("boom");
        Assert.Null(Source("m_audioSource").clip);
        Assert.Null(Source("m_audioSourceBGM").clip);

        audio.OncePlay("star");
        // The main source is still busy with star, so this second one-shot goes to the assist
        // source and plays there.
        audio.OncePlay("bgmLevel");
        Assert.Equal("star", Source("m_audioSource").clip.name);
        Assert.Equal("bgmLevel", Source("m_audioSourceAssist").clip.name);
        Assert.True(Source("m_audioSourceAssist").isPlaying);
    }
}
