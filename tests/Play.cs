using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the start does: a scene, then the player's commands; returns what it printed.
/// </summary>
static class Play
{
    public static string Run(string scene, string commands, System.Action setup = null)
    {
        EngineHost.Reset();
        Scenes.RegisterAll();
        if (setup != null)
            setup();
        StringWriter output = new StringWriter();
        Program.Run(new StringReader(commands), output, scene);
        Assert.Empty(EngineHost.Exceptions);
        return output.ToString();
    }

    public static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    public static void Frames(float seconds)
    {
        for (int i = 0; i < Mathf.RoundToInt(seconds * 60); i++)
            EngineHost.Step(1f / 60f);
    }
}
