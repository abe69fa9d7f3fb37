using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game from Play's scene with no saved preferences, and keeps what it prints.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected Scene scene;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected SceneTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Restart();
    }

    /// <summary>A new start of the program: the scene is loaded and its first frame run.</summary>
    protected void Restart(Action<Scene> beforeFirstFrame = null)
    {
        scene = Scene.Build();
        beforeFirstFrame?.Invoke(scene);
        Engine.Frame();
    }

    protected string Printed => output.ToString();

    protected int Count(string text) => Printed.Split(text).Length - 1;

    /// <summary>A ball in flight from the pointer, as a shot leaves it.</summary>
    protected Ball Launch()
    {
        Ball ball = UnityEngine.Object.Instantiate(scene.ball, scene.pointer.transform.position, Quaternion.identity, scene.ballsContainer.transform).GetComponent<Ball>();
        ShootHandler.instance.ShootedBalls.Add(ball);
        return ball;
    }

    public void Dispose() => Console.SetOut(console);
}
