using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The managers are static singletons and the engine stand-in holds one scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary> Each test starts from an empty scene and reads what the game printed. </summary>
public abstract class SceneTest : IDisposable
{
    private readonly TextWriter _console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();
    protected GameObject Player, Target;

    protected SceneTest()
    {
        Engine.Clear();
        Console.SetOut(Output);
    }

    public void Dispose() => Console.SetOut(_console);

    /// <summary> The example's scene, after its first frame. </summary>
    protected void StartGame(bool cheats = false)
    {
        (Player, Target) = Program.Build(cheats);
        Run(1);
    }

    protected static void Run(int frames, string axis = null, float value = 0, params KeyCode[] keys)
    {
        Engine.SetInput(axis == null ? null : new Dictionary<string, float> { [axis] = value }, keys);
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    protected static T Serialized<T>(object target, string field) =>
        (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

    protected static float Health(GameObject owner)
    {
        owner.GetComponent<PlayerScr_HealthController>().GetPlayerHealthStats(out _, out float current);
        return current;
    }
}
