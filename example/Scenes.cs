using System;
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    // The build's scene list, in build order; each scene's objects are made in its own file.
    public static partial class Scenes
    {
        // Set at the start: the maps are built as the phone build rather than the PC one.
        public static bool Phone;

        public static void Register()
        {
            Build.Reset();
            Runtime.Scenes.Clear();
            Add("Name", Name);
            Add("Menu", Menu);
            Add("Garage", Garage);
            Add("Gallery", Gallery);
            Add("Map1", () => Map(1));
            Add("Map2", () => Map(2));
            Add("Demo", Demo);
        }

        static void Add(string name, Action build)
        {
            Runtime.Scenes.Add(new KeyValuePair<string, Action>(name, build));
        }
    }
}
