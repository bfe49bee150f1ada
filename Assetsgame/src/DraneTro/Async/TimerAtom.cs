namespace DraneTro.Async
{
	/// <summary>
	/// Counts up every interval seconds while active, so a getter that reads it recomputes that
	/// often.
	/// </summary>
	public sealed class TimerAtom : Atom<int>
	{
		private readonly float m_interval;
		private Timer m_timer;

		public TimerAtom(float intervalSeconds) : base(null, null)
		{
			m_interval = intervalSeconds;
		}

		protected override void OnActive()
		{
			m_timer = Timer.Delayed(m_interval, Tick);
		}

		protected override void OnInactive()
		{
			m_timer.Dispose();
		}

		private void Tick()
		{
			m_timer = Timer.Delayed(m_interval, Tick);
			value++;
		}
	}
}
