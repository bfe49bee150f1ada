/*
 * Counts app sessions and adds up total tracked time in storage. The constructor raises the saved
 * session count. Start loads the saved total and marks when tracking resumed, and Stop writes back
 * that total plus the time since Start. Repeated calls to Start or Stop are ignored, so each pair
 * adds one stretch.
 */
using DraneTro.Storage;
using DraneTro.Unity;
using System;

namespace Assets.game.logic.stats
{
	public class Stats
	{
		private readonly IStorage m_storage = Locator.Resolve<IStorage>();
		private bool m_tracking;
		private DateTime m_currentResumeStartTime = DateTime.Now;
		private DateTime m_sessionStartTime = DateTime.Now;

		private float m_startTotalSessionLengthMinutes;
		private int m_sessionsCount;

		public Stats()
		{
			// The cap keeps the next launch's +1 from overflowing.
			m_sessionsCount = Math.Min(m_storage.GetInt("stats.sc", 0) + 1, Int32.MaxValue - 1);
			m_storage.SetInt("stats.sc", m_sessionsCount);
		}

		public int sessionsCount
		{
			get { return m_sessionsCount; }
		}

		public TimeSpan currentSessionTimeSpan
		{
			get { return DateTime.Now - m_sessionStartTime; }
		}

		public TimeSpan currentResumeTimeSpan
		{
			get { return DateTime.Now - m_currentResumeStartTime; }
		}

		public TimeSpan totalSessionsTimeSpan
		{
			get { return TimeSpan.FromMinutes(m_startTotalSessionLengthMinutes) + currentResumeTimeSpan; }
		}

		public void Start()
		{
			if (m_tracking) return;

			m_tracking = true;
			m_currentResumeStartTime = DateTime.Now;

			m_startTotalSessionLengthMinutes = m_storage.GetFloat("stats.sl", 0);
		}

		public void Stop()
		{
			if (!m_tracking) return;

			m_tracking = false;
			// The total is stored in minutes rounded to three decimals, which is about 0.06 s.
			m_storage.SetFloat("stats.sl", (float) Math.Round(totalSessionsTimeSpan.TotalMinutes, 3));
		}
	}
}
