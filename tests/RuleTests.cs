using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : Game
{
    [Fact]
    public void ShortestPathCountsFromTheStartAroundWallsAndEnemies()
    {
        int[,] map = {
            { 0, 0, 0, 0 },
            { 2, 2, 1, 0 },
            { 0, 0, 0, 0 },
            { 0, 2, 2, 2 },
            { 0, 2, 0, 0 },
        };
        int[,] counts = ShortestPath.getShortArray(map, 0, 0, 0, 2);
        Assert.Equal(0, counts[0, 0]);
        Assert.Equal(3, counts[0, 3]);
        Assert.Equal(5, counts[2, 3]);
        Assert.Equal(-1, counts[1, 0]);
        Assert.Equal(-1, counts[1, 2]);
        Assert.Equal(-5, counts[2, 0]);
        Assert.Equal(-1, counts[4, 2]);
    }

    [Fact]
    public void AHurtEnemyStaggersAndIgnoresHitsUntilItEnds()
    {
        Overworld();
        ObjectSpawner spawner = UnityEngine.Object.FindObjectOfType<ObjectSpawner>();
        EnemyBehavior enemy = Place(spawner.enemyPrefabs[0], Tile(GOD.START_X + 3, GOD.START_Y)).GetComponent<EnemyBehavior>();
        Host.Wait(Host.Frame);
        enemy.hurt(1);
        enemy.hurt(1);
        Assert.Equal(EnemyBehavior.EnemyState.HURT, enemy.state);
        Assert.Equal(3, enemy.health);
        Host.Wait(0.35f);
        Assert.Equal(EnemyBehavior.EnemyState.WALK, enemy.state);
    }

    [Fact]
    public void TheHostShowsTheScreenAndSaysWhatItCannotRead()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader("jump\nwait soon\nhold middle\nshow\n"));
        try { Host.Main(); }
        finally { Console.SetOut(console); }
        string text = output.ToString();
        Assert.Contains("cannot read: jump", text);
        Assert.Contains("cannot read: wait soon", text);
        Assert.Contains("cannot read: hold middle", text);
        Assert.Contains("scene Title", text);
    }
}
