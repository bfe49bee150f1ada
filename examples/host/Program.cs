using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the program (progress in the folder given as the first argument) and reads commands:
/// screen, tap BUTTON, escape, wait SECONDS, quit. The screen is shown after each command.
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
                    case "escape":
                        Host.Escape();
                        break;
                    case "wait":
                        Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                        break;
                    case "screen":
                        break;
                    default:
                        Console.WriteLine("commands: screen, tap BUTTON, escape, wait SECONDS, quit");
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
