using System;
using System.IO;
using Xunit;

namespace Assetsgame.Tests
{
    /// <summary>
    /// The program as the host runs it: started on a folder of the test's own, read and tapped.
    /// </summary>
    static class Screens
    {
        public static string NewFolder()
        {
            return Path.Combine(Path.GetTempPath(), "Assetsgame.Tests", Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// Starts on the main menu and closes the week bonus, which a first start shows.
        /// </summary>
        public static void Start(string dir)
        {
            Host.Start(dir);
            Host.Wait(0.2f);
            Shows("weekbonus\n");
            Host.Escape();
        }

        public static void Shows(params string[] lines)
        {
            var screen = Host.Screen();
            foreach (var line in lines)
            {
                Assert.Contains(line, screen);
            }
        }

        public static void Tap(string button)
        {
            Assert.True(Host.Tap(button), button + " not on screen:\n" + Host.Screen());
            Host.Wait(0.1f);
        }
    }
}
