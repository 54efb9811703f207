using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The rules that the jobs rest on, through the game's own classes in the started game.</summary>
public class RuleTests
{
    [Fact]
    public void GnomeOrderRanksTopViewOffsetsFromFiveSmallestFirst()
    {
        new Player();
        var manager = GnomeManager.instance;
        manager.gnomePositions = new List<Vector2> { new Vector2(2, 0), new Vector2(-1, 3), new Vector2(0.5f, -1) };

        Assert.Equal(new[] { 7, 5, 6 }, manager.GnomeOrder());
    }
}
