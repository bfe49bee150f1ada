using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the program (progress in the folder given as the first argument) and reads commands:
/// screen, tap BUTTON, escape, wait SECONDS, quit; in a level also touch NAME, leave NAME, land,
/// drag X Y (drag alone lets go) and press X Y. The screen is shown after each command.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Boot(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "Assetsgame"));
        Console.Write(Host.Screen());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            var command = line.Trim().Split(' ', 2);
            var arg = command.Length > 1 ? command[1].Trim() : "";
            try
            {
                switch (command[0])
                {
                    case "tap":
                        if (!Host.Tap(arg)) Console.WriteLine("no button " + arg);
                        break;
                    case "touch":
                    case "leave":
                        if (!Host.Touch(arg, command[0] == "touch")) Console.WriteLine("no object " + arg);
                        break;
                    case "land":
                        Host.Land();
                        break;
                    case "drag":
                    case "press":
                        var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                        if (command[0] == "press") Host.Press(xy[0], xy[1]);
                        else if (!Host.Drag(xy.Length > 0 ? new Vector2(xy[0], xy[1]) : null)) Console.WriteLine("no joystick");
                        break;
                    case "escape":
                        Host.Escape();
                        break;
                    case "wait":
                        Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                        break;
                    case "screen":
                        break;
                    default:
                        Console.WriteLine("commands: screen, tap BUTTON, escape, wait SECONDS, touch NAME, leave NAME, land, drag X Y, drag, press X Y, quit");
                        continue;
                }
            }
            catch (Exception ex)
            {
                // A button the engine would not let be tapped (inside a hidden part) may fail.
                Console.WriteLine(ex.Message);
            }
            Host.Wait(0.1f);
            Console.WriteLine("--");
            Console.Write(Host.Screen());
        }
        Frames.Quit();
    }
}
