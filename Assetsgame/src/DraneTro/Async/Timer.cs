using System;
using System.Collections.Generic;
using UnityEngine;

namespace DraneTro.Async
{
	/// <summary>
	/// A delayed action driven by the frames: a hidden object kept across scene loads counts
	/// Time.deltaTime down in its Update. A timer never fires in the frame it was made in.
	/// </summary>
	public sealed class Timer : IDisposable
	{
		private static Runner s_runner;

		private float m_left;
		private int m_frame;
		private Action m_action;

		private Timer()
		{
		}

		public static Timer Delayed(float seconds, Action action)
		{
			// The engine's == tells a destroyed runner (e.g. after a frames reset) from a live one.
			if (s_runner == null)
			{
				var go = new GameObject("Timers");
				UnityEngine.Object.DontDestroyOnLoad(go);
				s_runner = go.AddComponent<Runner>();
			}
			var timer = new Timer { m_left = seconds, m_frame = Time.frameCount, m_action = action };
			s_runner.timers.Add(timer);
			return timer;
		}

		/// <summary>
		/// Runs action on the next frame.
		/// </summary>
		public static Timer Run(Action action)
		{
			return Delayed(0f, action);
		}

		public void Dispose()
		{
			m_action = null;
		}

		private sealed class Runner : MonoBehaviour
		{
			public readonly List<Timer> timers = new List<Timer>();

			private void Update()
			{
				var due = new List<Timer>();
				foreach (var timer in timers)
				{
					if (timer.m_frame != Time.frameCount)
					{
						timer.m_left -= Time.deltaTime;
						if (timer.m_left <= 0f)
						{
							due.Add(timer);
						}
					}
				}
				timers.RemoveAll(timer => timer.m_action == null || due.Contains(timer));
				// Timers made by these actions wait for a later frame.
				foreach (var timer in due)
				{
					var action = timer.m_action;
					timer.m_action = null;
					if (action != null)
					{
						action();
					}
				}
			}
		}
	}
}
