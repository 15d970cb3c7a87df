using UnityEngine;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        static void Map(int number)
        {
        }
    }
}
