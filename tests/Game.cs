using System;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the world with the example's scenes and plays it through the stand-in's loop and input.
/// </summary>
public abstract class Game
{
    protected static PlayerBehavior player { get { return UnityEngine.Object.FindObjectOfType<PlayerBehavior>(); } }

    protected static void Title(int seed = 1)
    {
        Input.Release(0);
        Input.Release(1);
        UnityEngine.Random.InitState(seed);
        Host.Start();
    }

    protected static void Overworld(int seed = 1)
    {
        Title(seed);
        ClickOnToOverworld();
        Host.Wait(0.1f);
    }

    /// <summary>A click past a screen's first half second goes on to the Overworld.</summary>
    protected static void ClickOnToOverworld()
    {
        Host.Wait(0.6f);
        Host.Click();
        Host.Wait(Host.Frame);
        Assert.Equal("Overworld", Engine.scene);
    }

    protected static Vector3 Tile(int x, int y)
    {
        return new Vector3((float)x / GOD.TILES_PER_UNIT, (float)y / GOD.TILES_PER_UNIT, 25);
    }

    protected static GameObject Place(GameObject prefab, Vector3 at)
    {
        return UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity);
    }

    protected static void ClickAt(Vector3 world)
    {
        Input.mousePosition = Host.ToScreen(world);
        Host.Click();
    }

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    protected static bool WaitFor(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += Host.Frame)
        {
            if (condition()) return true;
            Host.Wait(Host.Frame);
        }
        return condition();
    }
}
