/*
 * Drives the game end to end through Program.Play, feeding it the same text lines the console
 * takes, then checks the static engine state, GUI.drawn and the PlayerPrefs file. The constructor
 * registers the three level builders, points PlayerPrefs at a new temporary file, seeds Player0 to
 * Player9 with 10 down to 1 and clears the quit flag. Scenes start through the two-argument Play,
 * whose extra frame builds the level before any test input runs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests stand in one class and run one after another.
public class GameTests
{
    /// <summary>
    /// Ten frames of swinging right, then one frame of Space, which launches the flying copy.
    /// </summary>
    const string Jump = "10 RightArrow\n1 Space\n";

    public GameTests()
    {
        Program.Levels();
        PlayerPrefs.path = Path.GetTempFileName();
        for (int i = 0; i < 10; i++) {
            PlayerPrefs.SetFloat("Player" + i, 10 - i);
        }
        Application.quit = false;
    }

    static void Play(string level, string input)
    {
        Application.LoadLevel(level);
        Play("1\n" + input);
    }

    static void Play(string input) => Program.Play(new StringReader(input));

    /// <summary>
    /// Returns the first matching component in the scene, or null if there is none.
    /// </summary>
    static T Find<T>() => (T)(object)UnityEngine.Object.FindObjectOfType(typeof(T));

    [Fact]
    public void TitleStartsShowsRankingAndQuits()
    {
        // 500 320 lies in the start rect (412..612 by 300..350), and the next frame loads swing.
        Play("title", "click 500 320");
        Assert.Equal(["Loading"], GUI.drawn);
        Play("1");
        Assert.Equal("swing", Application.loadedLevelName);
        Play("title", "click 500 390\n1");
        Assert.Equal("result", Application.loadedLevelName);
        Play("title", "click 500 460");
        Assert.True(Application.quit);
    }

    [Fact]
    public void ArrowKeysSwingTheRiderEachWay()
    {
        Play("swing", "10 RightArrow");
        Rigidbody rider = Find<SpinController>().rigidbody;
        Assert.True(rider.velocity.z > 0);
        Play("20 LeftArrow");
        Assert.True(rider.velocity.z < 0);
    }

    [Fact]
    public void SpaceSwapsTheRiderForAFlyingCopy()
    {
        Play("swing", "10 RightArrow");
        Rigidbody rider = Find<Jumper>().rigidbody;
        Play("1 Space");
        Transform copy = Find<ShowRange>().target;
        Assert.Equal(rider.velocity, copy.rigidbody.velocity);
        Assert.Equal([copy, copy, copy], new[] { Find<LinearMovment>().target, Find<LinearRotation>().target, Find<Pursuer>().target });
        Assert.DoesNotContain(rider.gameObject, Engine.scene);
    }

    [Fact]
    public void FollowersKeepTheirOffsets()
    {
        Play("swing", Jump + "20");
        Vector3 at = Find<Pursuer>().target.position, camera = Find<LinearMovment>().transform.position, to = at - camera;
        Assert.Equal($"{new Vector3(2, 4, at.z - 5)}", $"{camera}");
        Assert.Equal($"{new Vector3(to.x, 0, to.z).normalized}", $"{Find<LinearRotation>().transform.forward}");
        Assert.Equal($"{at + new Vector3(3, 5, -3)}", $"{Find<Pursuer>().transform.position}");
    }

    [Fact]
    public void ReadOutRanksTheDistanceFiveSecondsAfterRest()
    {
        Play("swing", Jump + "45");
        float z = Find<ShowRange>().target.position.z;
        Assert.Equal($"{z:0.00}M", Find<GUIText>().text);
        Assert.True(Find<Animation>().isPlaying);
        // 200 frames make four seconds at a 0.02 step, which is short of five, so the level stays
        // and one routine is still pending.
        Play("200");
        Assert.Equal("swing", Application.loadedLevelName);
        Assert.Single(Engine.routines);
        Play("60");
        Assert.Equal($"Rank2:{z:0.00}M (red)", GUI.drawn[1]);
        // Second: the rest shift down and 1 falls off.
        Assert.Contains("Player9=2", File.ReadAllText(PlayerPrefs.path));
    }

    [Fact]
    public void RankingMarksTheNewRankOnlyOnce()
    {
        PlayerPrefs.SetInt("NewScore", 2);
        Play("result", "");
        // The seeded Player2 is 8; it is shown third and marked red because NewScore is 2.
        Assert.Equal("Rank3:8.00M (red)", GUI.drawn[2]);
        Assert.Equal("Rank10:1.00M", GUI.drawn[9]);
        Play("result", "");
        Assert.DoesNotContain(GUI.drawn, text => text.EndsWith("(red)"));
        // 500 580 hits the back rect, which spans 412..612 by 560..610.
        Play("click 500 580\n1");
        Assert.Equal("title", Application.loadedLevelName);
    }

    [Fact]
    public void LandingSoundPlaysOnlyAboveSoundBoxSpeed()
    {
        Play("swing", Jump + "30");
        AudioSource sound = Find<ShowRange>().target.GetComponent(typeof(AudioSource)) as AudioSource;
        Assert.False(sound.isPlaying);
        Play("20");
        Assert.True(sound.isPlaying);
        SoundBox box = Find<SoundBox>();
        // A speed of exactly the SoundBox speed must stay silent, so only faster landings sound.
        box.rigidbody.velocity = Vector3.up * box.speed;
        box.gameObject.SendMessage("OnTriggerEnter", null);
        Assert.False(box.audio.isPlaying);
    }

    [Fact]
    public void DistanceBelowAllTenIsNotRanked()
    {
        Play("swing", "");
        // Drives ShiftResult by hand instead of waiting for frames; with no swing, the distance is
        // below the lowest seed of 1, so Player9 keeps that seed and NewScore is 10.
        var shift = Find<ShowRange>().ShiftResult();
        shift.MoveNext();
        shift.MoveNext();
        Assert.Equal(1, PlayerPrefs.GetFloat("Player9"));
        Assert.Equal(10, PlayerPrefs.GetInt("NewScore", 0));
    }

    [Fact]
    public void TitleHidesQuitOnWebPlayersAndScalesToTheScreen()
    {
        foreach (RuntimePlatform web in new[] { RuntimePlatform.OSXWebPlayer, RuntimePlatform.WindowsWebPlayer }) {
            Application.platform = web;
            Play("title", "");
            Assert.Equal(["[Start]", "[Ranking]"], GUI.drawn);
        }
        (Application.platform, Screen.width, Screen.height) = (0, 2048, 1536);
        // Platform 0 is LinuxPlayer, so Quit returns; with the screen doubled, 500 320 must miss
        // Start while the doubled 1000 640 hits it.
        Play("click 500 320");
        Assert.Equal("[Start]", GUI.drawn[0]);
        Play("click 1000 640");
        (Screen.width, Screen.height) = (1024, 768);
        // The screen was restored just above, before this assertion, so a failure here still
        // leaves later tests at 1024x768.
        Assert.Equal(["Loading"], GUI.drawn);
    }

    [Fact]
    public void ZeroAxisLeavesLinearMovmentInPlace()
    {
        Play("swing", "");
        // With a zero axis, the camera is expected to stay at (2, 4, -5) while the rider flies.
        Find<LinearMovment>().axis = Vector3.zero;
        Play(Jump + "20");
        Assert.Equal($"{new Vector3(2, 4, -5)}", $"{Find<LinearMovment>().transform.position}");
    }
}
