using System;
using System.IO;
using Assets.game;
using DraneTro.Async;
using DraneTro.Unity;
using OEPFramework;
using UnityEngine;
using Xunit;

namespace Assetsgame.Tests
{
    /// <summary>
    /// Tests that use the engine's frames, PlayerPrefs or the Locator run one at a time.
    /// </summary>
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public class EngineCollection
    {
    }

    /// <summary>
    /// The game's services as App registers them, over the real configs and real storage in a
    /// folder of the test's own.
    /// </summary>
    static class Services
    {
        public static RawNode Config(string name)
        {
            return RawNode.Parse(Resources.Load<TextAsset>(Path.GetFileNameWithoutExtension(name)).text);
        }

        /// <summary>
        /// Starts the program's services on a new folder, or restarts them on the given one.
        /// </summary>
        public static string Start(string dir = null)
        {
            dir = dir ?? Path.Combine(Path.GetTempPath(), "Assetsgame.Tests", Guid.NewGuid().ToString("N"));
            Frames.Reset();
            Application.persistentDataPath = dir;
            App.RegisterServices();
            return dir;
        }

        public static T Get<T>(string name = null)
        {
            return Locator.Resolve<T>(name);
        }

        /// <summary>
        /// Runs frames until the future completes; its failure is thrown.
        /// </summary>
        public static T Wait<T>(Future<T> future)
        {
            var result = default(T);
            Wait((Future)future.Then(value => { result = value; }));
            return result;
        }

        public static void Wait(Future future)
        {
            var done = false;
            Exception error = null;
            future.Then(() => { done = true; }).Catch(ex => { error = ex; done = true; });
            for (var i = 0; !done && i < 100; i++)
            {
                Frames.Run();
            }
            if (error != null) throw error;
            Assert.True(done, "future still pending");
        }

        /// <summary>
        /// Lets the stand-in ad network load its ads.
        /// </summary>
        public static void RunFrames(int count = 2)
        {
            for (var i = 0; i < count; i++)
            {
                Frames.Run();
            }
        }
    }
}
