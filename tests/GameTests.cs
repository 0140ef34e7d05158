using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static void Wait(float seconds)
    {
        for (int i = (int)System.Math.Round(seconds * 60); i > 0; i--) PlayerLoop.Frame();
    }

    [Fact]
    public void StationtextHidesItsObjectEachTimeItIsSwitchedOn()
    {
        GameObject text = null;
        PlayerLoop.scenes = new System.Action[] { () =>
        {
            text = new GameObject("StationName");
            typeof(Stationtext).GetField("enabletime", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(text.AddComponent<Stationtext>(), 2f);
        } };
        Application.LoadLevel(0);
        PlayerLoop.Frame();
        Wait(1.9f);
        Assert.True(text.activeSelf);
        Wait(0.1f);
        Assert.False(text.activeSelf);
        Wait(1);
        text.SetActive(true);
        Wait(1.9f);
        Assert.True(text.activeSelf);
        Wait(0.1f);
        Assert.False(text.activeSelf);
    }
}
