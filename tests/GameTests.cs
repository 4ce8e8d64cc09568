/*
 * Drives the game only through Program.Build and Program.Play and checks the text reports: the
 * starting layout, cannon moves and tilt limits, shell flight, invader turns and wrap, a scoring
 * hit, and both endings. Every test builds the scene first, because the engine's scene is static
 * and would otherwise carry over. KeepInvaders cuts the loaded invaders to a known count so that
 * the tests can place them directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, as the engine's state is static.
public class GameTests
{
    static Transform[] KeepInvaders(int count)
    {
        var invaders = Scene.objects.Where(g => g.tag == "Invader").ToArray();
        // Loops over an array copy so that Destroy can shrink Scene.objects safely, and the first
        // count invaders in scene order survive.
        foreach (var g in invaders.Skip(count)) Object.Destroy(g);
        return invaders.Take(count).Select(g => g.GetComponent<Transform>()).ToArray();
    }

    static string Hit(int enemyCount)
    {
        Program.Build(enemyCount);
        var invader = KeepInvaders(1)[0];
        // The shell test's numbers give about 0.2 a frame (Speed 10 × 0.02), so after 20 frames
        // the upright shell is near y = -1.0, and an invader at -0.8 lies within the 0.5 + 0.1
        // radii.
        Program.Play("space");
        Program.Play("20");
        invader.position = new Vector3(0, -0.8f, 0);
        return Program.Play("");
    }

    [Fact]
    public void StartSetsBoundsCannonAndInvaders()
    {
        Program.Build();
        Assert.Matches(@"^Score = 0 \| cannon 0\.0 tilt 0\.0 \| invaders( -?\d\.\d,[2-5]\.\d){5} \| shells$", Program.Play(""));
        var cannon = GameObject.Find("Cannon").GetComponent<Transform>().position;
        // The cannon sits on the bottom edge, -5, and the right bound is 5 × 16/9.
        Assert.Equal((80f / 9, -5f), (MainCamera.right, cannon.y));
    }

    [Fact]
    public void MoveStandsUpAndStopsAtTheBounds()
    {
        Program.Build();
        KeepInvaders(0);
        Program.Play("10 tiltleft");
        // Ten frames at MoveSpeed 10 × 0.02 give x 2.0, and the expected tilt 0.0 shows that
        // moving sets the cannon upright.
        Assert.Contains("cannon 2.0 tilt 0.0", Program.Play("10 right"));
        Assert.Contains("tilt 90.0", Program.Play("60 tiltleft"));
        Assert.Contains("cannon 8.9 ", Program.Play("60 right"));
        Assert.Contains("cannon -8.9 ", Program.Play("200 left"));
    }

    [Fact]
    public void TiltStopsNearNinety()
    {
        Program.Build();
        // Ten frames at RotateSpeed 90 × 0.02 give 18 degrees, and a further 100 frames would pass
        // 90 but stop there, so 72 follows from 90 - 18.
        Assert.Contains("cannon 0.0 tilt 18.0", Program.Play("10 tiltleft"));
        Assert.Contains("cannon 0.0 tilt 90.0", Program.Play("100 tiltleft"));
        Assert.Contains("tilt 72.0", Program.Play("10 tiltright"));
    }

    [Fact]
    public void ShellFliesAlongTheTiltAndGoesPastTheTop()
    {
        Program.Build();
        KeepInvaders(0);
        Program.Play("10 tiltleft");
        Assert.EndsWith("shells 0.0,-5.0", Program.Play("space"));
        // Ten frames at 0.2 cover 2 units along an 18 degree tilt: -2·sin18 ≈ -0.6 and -5 +
        // 2·cos18 ≈ -3.1.
        Assert.EndsWith("shells -0.6,-3.1", Program.Play("10"));
        Assert.EndsWith("shells", Program.Play("50"));
    }

    [Fact]
    public void InvadersTurnAtTheEdgesSinkAndWrap()
    {
        Program.Build();
        var invader = KeepInvaders(1)[0];
        invader.position = new Vector3(MainCamera.right + 0.01f, 0, 0);
        Program.Play("");
        Assert.True(invader.position.x < MainCamera.right && invader.position.y < 0);
        invader.position = new Vector3(MainCamera.left - 0.01f, -4.99f, 0);
        Program.Play("");
        Assert.True(invader.position.x > MainCamera.left && invader.position.y == 5);
    }

    [Fact]
    public void HitRemovesBothAndScores()
    {
        Assert.Equal("Score = 1 | cannon 0.0 tilt 0.0 | invaders | shells", Hit(5));
        // The hit lowers enemyCount from 5 to 4.
        Assert.Equal(4, GameObject.Find("Main Camera").GetComponent<MainCamera>().enemyCount);
    }

    [Fact]
    public void WinShowsVictoryStopsTimeAndFiring()
    {
        var screen = Hit(1);
        Assert.EndsWith("| shells | victory", screen);
        // The unchanged screen shows that neither firing nor moving does anything after victory.
        Assert.Equal(screen, Program.Play("space right"));
    }

    [Fact]
    public void LoseShowsBadEndingRemovesCannonAndStopsTime()
    {
        Program.Build();
        // At -4.8 the invader's 0.5 radius overlaps the cannon's 0.5 radius at -5.
        KeepInvaders(1)[0].position = new Vector3(0, -4.8f, 0);
        var screen = Program.Play("");
        Assert.Matches(@"cannon gone.* \| bad ending$", screen);
        Assert.Equal(screen, Program.Play(""));
    }

    [Fact]
    public void TriggersWithOtherTagsDoNothing()
    {
        Program.Build();
        // The two invaders overlap each other, and the shell starts far from them, so the score
        // stays 0 and all three remain.
        foreach (var invader in KeepInvaders(2)) invader.position = new Vector3(0, 0, 0);
        Program.Play("space");
        Assert.Matches(@"^Score = 0 \| cannon 0\.0 .* invaders \S+ \S+ \| shells \S+$", Program.Play(""));
    }
}
