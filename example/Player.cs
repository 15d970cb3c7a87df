/*
 * Drives the game headless. Boot resets the shared state and loads a scene, Wait advances time in
 * fixed 1/60 s frames, and Command parses one text line into input or object calls. A command that
 * changes input without stepping leaves it in place for the next frames. Show and State print the
 * active hierarchy as text, and RestoreStatics snapshots static fields at the first Boot and
 * writes them back on each later Boot.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The host's part of a Unity player: starts a scene, runs frames and carries out typed commands.
    public static class Player
    {
        /// <summary>
        /// One frame of simulated time, 1/60 s.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        /// <summary>
        /// The snapshot from the first Boot, kept for the whole process.
        /// </summary>
        static Dictionary<FieldInfo, object> statics;

        // A fresh start: empty saves, no input, the scripts' statics as they were at first start.
        public static void Boot(string scene = "Menu", bool phone = false)
        {
            Scenes.Phone = phone;
            // The player runs with an English locale, as the game's money texts expect.
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            RestoreStatics();
            Runtime.Reset();
            PlayerPrefs.DeleteAll();
            Input.ResetAll();
            // A fixed seed, so random draws come out the same on every boot.
            UnityEngine.Random.InitState(1);
            Scenes.Register();
            Runtime.LoadNow(scene);
        }

        static void RestoreStatics()
        {
            // Takes every static field in UserInterface's assembly that is neither const nor
            // readonly, leaving out Runtime's fields and open generic types.
            var fields = typeof(UserInterface).Assembly.GetTypes()
                .Where(t => t != typeof(Runtime) && !t.IsGenericTypeDefinition)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsLiteral && !f.IsInitOnly);
            if (statics == null)
            {
                // The first call only records values; nothing is restored yet.
                statics = fields.ToDictionary(f => f, f => f.GetValue(null));
                return;
            }
            foreach (var pair in statics)
            {
                // Arrays and lists are copied, so writes made during one run don't reach the
                // snapshot the next run restores. Lists go through a constructor that takes the
                // old list.
                pair.Key.SetValue(null, pair.Value is Array array ? array.Clone() : pair.Value is System.Collections.IList list ? Activator.CreateInstance(list.GetType(), list) : pair.Value);
            }
        }

        public static void Wait(float seconds)
        {
            // The tolerance stops float drift from adding a frame. Wait(FrameTime) runs exactly
            // one frame, Wait(0.5) runs 30, and Wait(0) runs none.
            for (float t = 0; t < seconds - 0.0001f; t += FrameTime)
            {
                Runtime.Frame(FrameTime);
            }
        }

        public static GameObject Find(string name)
        {
            // GameObject.Find only sees active objects, so a hidden panel counts as missing here.
            GameObject g = GameObject.Find(name);
            if (g == null)
            {
                // Command catches this and prints it, so a bad name doesn't stop the session.
                throw new ArgumentException("No active object named " + name);
            }
            return g;
        }

        // Carries out one typed command; a mistake in the command is printed, not thrown.
        public static void Command(string line)
        {
            string[] p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with '#' are skipped.
            if (p.Length == 0 || p[0].StartsWith("#"))
            {
                return;
            }
            try
            {
                // rest is the arguments joined by single spaces, which lets object names contain
                // spaces.
                Run(p, string.Join(" ", p.Skip(1)));
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is KeyNotFoundException || e is NullReferenceException)
            {
                Runtime.Print("? " + e.Message);
            }
        }

        /// <summary>
        /// Invariant culture, so "0.5" parses but "0,5" does not.
        /// </summary>
        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        static void Run(string[] p, string rest)
        {
            switch (p[0])
            {
                case "wait":
                    Wait(F(p[1]));
                    break;
                case "click":
                    // With no fourth token, the argument is null. A whole-number fourth token is
                    // sent as an int, and anything else as the remaining text; "click Canvas Buy
                    // 2" sends 2.
                    object arg = p.Length < 4 ? null : int.TryParse(p[3], out int n) ? n : (object)string.Join(" ", p.Skip(3));
                    Find(p[1]).SendMessage(p[2], arg);
                    break;
                case "gui":
                    GUI.Click(rest);
                    Runtime.Frame(FrameTime);
                    break;
                case "key":
                    // Down on one frame and up on the next, so scripts can see both the press and
                    // the release.
                    Input.SetKey(Key(p[1]), true);
                    Runtime.Frame(FrameTime);
                    Input.SetKey(Key(p[1]), false);
                    Runtime.Frame(FrameTime);
                    break;
                case "hold":
                case "release":
                    // Only the key state changes here; no frame runs until a later wait, key, gui,
                    // touch or "slider gui" command.
                    Input.SetKey(Key(p[1]), p[0] == "hold");
                    break;
                case "button":
                    Input.SetButton(p[1], p[2] == "on");
                    break;
                case "axis":
                    Input.SetAxis(p[1], F(p[2]));
                    break;
                case "press":
                    Find(p[1]).GetComponent<EasyButton>().pressed = p[2] == "on";
                    break;
                case "tilt":
                    Input.acceleration = new Vector3(F(p[1]), 0, 0);
                    break;
                case "touch":
                    Input.AddTouch(new Vector2(F(p[1]), F(p[2])));
                    Runtime.Frame(FrameTime);
                    break;
                // The guarded case catches "slider gui" first; any other target is a named uGUI
                // Slider, set without running a frame.
                case "slider" when p[1] == "gui":
                    GUI.SliderValue = F(p[2]);
                    Runtime.Frame(FrameTime);
                    break;
                case "slider":
                    Find(p[1]).GetComponent<Slider>().value = F(p[2]);
                    break;
                case "move":
                    Find(p[1]).transform.position = new Vector3(F(p[2]), F(p[3]), F(p[4]));
                    break;
                case "load":
                    Runtime.LoadNow(p[1]);
                    break;
                case "show":
                    // With a name, only that object's subtree is printed; otherwise every root is
                    // printed, followed by the list of drawn GUI items.
                    Show(p.Length > 1 ? new[] { Find(rest) } : Runtime.Roots(), 0);
                    if (GUI.Drawn.Count > 0 && p.Length == 1)
                    {
                        Runtime.Print("GUI: " + string.Join(" | ", GUI.Drawn));
                    }
                    break;
                case "prefs":
                    foreach (string key in p.Skip(1))
                    {
                        Runtime.Print(PlayerPrefs.Describe(key));
                    }
                    break;
                case "time":
                    Runtime.Print(string.Format(CultureInfo.InvariantCulture, "timeScale {0} time {1:0.00}", Time.timeScale, Time.time));
                    break;
                default:
                    throw new ArgumentException("Unknown command " + p[0]);
            }
        }

        /// <summary>
        /// Case-insensitive, so "space" works. An unknown name throws ArgumentException, which
        /// Command prints.
        /// </summary>
        static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

        // Prints active objects with what a player sees of them.
        static void Show(IEnumerable<GameObject> objects, int depth)
        {
            // Inactive objects are skipped along with their children, and each level indents two
            // spaces.
            foreach (GameObject g in objects.Where(o => o.activeSelf))
            {
                Runtime.Print(new string(' ', depth * 2) + g.name + State(g));
                Show(g.transform.Cast<Transform>().Select(t => t.gameObject), depth + 1);
            }
        }

        public static string State(GameObject g)
        {
            var s = new List<string>();
            if (g.tag != "Untagged") s.Add("[" + g.tag + "]");
            Vector3 pos = g.transform.position;
            if (pos != Vector3.zero) s.Add("at " + pos);
            Vector3 rot = g.transform.localEulerAngles;
            if (rot != Vector3.zero) s.Add("turned " + rot);
            foreach (Component c in g.GetComponents<Component>())
            {
                // Only the first matching case applies. Text and Image are Behaviours, so they
                // report through their own cases with "(off)" rather than the generic line, and a
                // disabled Slider shows only its value.
                switch (c)
                {
                    case Text t: s.Add("text \"" + t.text + "\"" + (t.enabled ? "" : " (off)")); break;
                    case TextMesh t: s.Add("mesh text \"" + t.text + "\""); break;
                    case Image i: s.Add("image " + (i.sprite == null ? "none" : i.sprite.name) + (i.enabled ? "" : " (off)")); break;
                    case Slider sl: s.Add("slider " + sl.value.ToString("0.###", CultureInfo.InvariantCulture)); break;
                    case Animator a: s.Add("animator " + string.Join(",", a.Bools.Select(b => b.Key + "=" + b.Value))); break;
                    case Renderer r when !r.enabled: s.Add("hidden"); break;
                    case Behaviour b when !b.enabled: s.Add(b.GetType().Name + " off"); break;
                }
            }
            // Empty when nothing stands out; otherwise a leading space separates the parts from
            // the name.
            return s.Count == 0 ? "" : " " + string.Join(" ", s);
        }
    }
}
