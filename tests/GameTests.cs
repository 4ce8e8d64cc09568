using System.Linq;
using UnityEngine;
using Xunit;

// One class, as the engine's state is static.
public class GameTests
{
    static Transform[] KeepInvaders(int count)
    {
        var invaders = Scene.objects.Where(g => g.tag == "Invader").ToArray();
        foreach (var g in invaders.Skip(count)) Object.Destroy(g);
        return invaders.Take(count).Select(g => g.GetComponent<Transform>()).ToArray();
    }

    [Fact]
    public void StartSetsBoundsCannonAndInvaders()
    {
        Program.Build();
        Assert.Matches(@"^Score = 0 \| cannon 0\.0 tilt 0\.0 \| invaders( -?\d\.\d,[2-5]\.\d){5} \| shells$", Program.Play(""));
        var cannon = GameObject.Find("Cannon").GetComponent<Transform>().position;
        Assert.Equal((80f / 9, -5f), (MainCamera.right, cannon.y));
    }
}
