namespace DraneTro.Tweening
{
    public static class Tween
    {
        /// <summary>
        /// Runs the tweens one after another; it finishes with the last one.
        /// </summary>
        public static TweenBase sequence(params TweenBase[] tweens)
        {
            return new Sequence(tweens);
        }

        private sealed class Sequence : TweenBase
        {
            private readonly TweenBase[] m_tweens;
            private int m_index;

            public Sequence(TweenBase[] tweens)
            {
                m_tweens = tweens;
            }

            protected override bool Step(float dt)
            {
                // The rest of a frame in which one tween ends is not carried to the next one.
                while (m_index < m_tweens.Length && m_tweens[m_index].Update(dt))
                {
                    m_index++;
                    dt = 0f;
                }
                return m_index == m_tweens.Length;
            }

            public override void Cancel()
            {
                if (m_index < m_tweens.Length)
                {
                    m_tweens[m_index].Cancel();
                }
                base.Cancel();
            }
        }
    }
}
