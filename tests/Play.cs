/*
 * Shared base for all tests: it boots the player into a scene, runs typed commands in order, and
 * reads UI text, object presence and the exception count.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Test helpers: every test starts the player afresh and plays through typed commands.
public abstract class Play
{
    protected static void Boot(string scene = "Menu", bool phone = false)
    {
        Runtime.Output = null;
        Player.Boot(scene, phone);
        // One frame is run after booting, before the test reads the scene.
        Player.Wait(Player.FrameTime);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands) Player.Command(c);
    }

    protected static string TextOf(string name) { return Player.Find(name).GetComponent<Text>().text; }

    /// <summary>
    /// Presence only: GameObject.Find does not return inactive objects.
    /// </summary>
    protected static bool Shown(string name) { return GameObject.Find(name) != null; }

    protected static void NoExceptions() { Assert.Equal(0, Runtime.ExceptionCount); }
}
