using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new run of the game: the player's data as the data file has it, then the scene as the
// example builds it, driven by the example's typed acts.
public abstract class Run
{
    protected Run(string scene)
    {
        typeof(Main).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Host.Start(scene);
    }

    protected static UserData User => Main.Sington().GetUserData();
    protected static GameObject Find(string name) => Host.Find(name);

    protected static void Act(params string[] lines)
    {
        foreach (string line in lines) Host.Act(line);
    }
}
