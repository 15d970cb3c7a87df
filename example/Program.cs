using System;
using UnityEngine;

namespace Example
{
    // dotnet run --project example [SCENE [phone]] < commands: starts at Menu (or SCENE), as the phone build
    // with phone, and reads a command a line.
    public static class Program
    {
        public static int Main(string[] args)
        {
            Player.Boot(args.Length > 0 ? args[0] : "Menu", args.Length > 1 && args[1] == "phone");
            Player.Wait(Player.FrameTime);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                Player.Command(line);
            }
            Console.WriteLine(Runtime.ExceptionCount + " script exception(s)");
            return 0;
        }
    }
}
