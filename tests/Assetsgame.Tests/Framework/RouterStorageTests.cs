/*
 * Tests the generic Router and the two storages without game scenes. Scene writes its pause,
 * resume and drop calls into a shared list, and TestRouter exposes the protected PushScene and
 * RouteBack, so each test compares the exact order of drops, close callbacks and resumes. The
 * storage test writes through one instance and reads through a new one on the same path or name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneTro.Storage;
using DraneTro.Unity;
using UnityEngine;
using Xunit;

namespace Assetsgame.Tests
{
	[Collection("Engine")]
	public class RouterStorageTests
	{
		private sealed class Scene : IScene, IDroppable
		{
			private readonly string m_name;
			private readonly List<string> m_log;

			public Scene(string name, List<string> log)
			{
				m_name = name;
				m_log = log;
			}

			public void SetPaused(bool paused)
			{
				m_log.Add((paused ? "pause " : "resume ") + m_name);
			}

			public void Drop()
			{
				m_log.Add("drop " + m_name);
			}
		}

		private sealed class TestRouter : Router<Scene>
		{
			public void Push(Scene scene, bool overlay, Action onClose = null)
			{
				PushScene(() => scene, overlay, onClose);
			}

			public bool Back(Scene scene)
			{
				return RouteBack(scene);
			}
		}

		[Fact]
		public void PushPausesBelowUnlessOverlayAndRouteBackResumesThenCloses()
		{
			var log = new List<string>();
			var router = new TestRouter();
			var a = new Scene("a", log);
			var b = new Scene("b", log);
			var c = new Scene("c", log);

			router.SetScene(() => a);
			router.Push(b, false, () => log.Add("close b"));
			router.Push(c, true, () => log.Add("close c"));
			Assert.Same(c, router.activeScene);
			// Only b's push paused a; c is an overlay, so b is not paused.
			Assert.Equal(new[] { "pause a" }, log);

			log.Clear();
			Assert.True(router.Back(c));
			Assert.True(router.Back(b));
			// Each scene is dropped before its close callback runs, and a resumes before b's
			// callback.
			Assert.Equal(new[] { "drop c", "close c", "drop b", "resume a", "close b" }, log);

			log.Clear();
			// Routing back from the root, or from a scene no longer on the stack, returns false
			// and changes nothing.
			Assert.False(router.Back(a));
			Assert.False(router.Back(c));
			Assert.Same(a, router.activeScene);
			Assert.Empty(log);
		}

		[Fact]
		public void RouteBackFromTheMiddleAndSetSceneReplaceTheStack()
		{
			var log = new List<string>();
			var router = new TestRouter();
			var a = new Scene("a", log);
			var b = new Scene("b", log);
			var c = new Scene("c", log);

			router.SetScene(() => a, () => log.Add("close a"));
			router.Push(b, false);
			router.Push(c, false, () => log.Add("close c"));
			log.Clear();
			// a is now right below the overlay-less c, so it stays paused.
			router.Back(b);
			// b was pushed without a close callback, so only its drop is logged.
			Assert.Equal(new[] { "drop b" }, log);

			log.Clear();
			router.SetScene(() => new Scene("d", log));
			// SetScene drops the stack from the top, with each close callback right after its
			// scene's drop and the old root last.
			Assert.Equal(new[] { "drop c", "close c", "drop a", "close a" }, log);
			Assert.Equal(typeof(Scene), router.activeSceneType);
			Assert.False(router.Back(router.activeScene));
		}

		[Fact]
		public void BothStoresKeepValuesAcrossAReload()
		{
			// A fresh folder under the temp path keeps runs from reading each other's file.
			var dir = Path.Combine(Path.GetTempPath(), "RouterStorageTests", Guid.NewGuid().ToString("N"));
			var path = Path.Combine(dir, "progress.dat");
			var progress = new FileStorage(path);
			progress.SetInt("gold", 42);
			progress.SetFloat("minutes", 1.5f);
			progress.SetString("knife", "k1");

			progress = new FileStorage(path);
			Assert.Equal(42, progress.GetInt("gold", 0));
			Assert.Equal(1.5f, progress.GetFloat("minutes", 0f));
			Assert.Equal("k1", progress.GetString("knife", null));
			Assert.False(progress.HasKey("tickets"));
			// A missing key gives the passed default.
			Assert.Equal(7, progress.GetInt("tickets", 7));

			Application.persistentDataPath = dir;
			Frames.Reset();
			new PlayerPrefsStorage("local").SetInt("day", 3);
			new PlayerPrefsStorage("local").SetString("next", "x");
			Frames.Reset();
			var local = new PlayerPrefsStorage("local");
			Assert.Equal(3, local.GetInt("day", 0));
			Assert.Equal("x", local.GetString("next", null));
			// A different name does not see day, so keys are kept per name.
			Assert.False(new PlayerPrefsStorage("other").HasKey("day"));
		}
	}
}
