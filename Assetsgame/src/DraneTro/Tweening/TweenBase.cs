using System;

namespace DraneTro.Tweening
{
    /// <summary>
    /// A tween is advanced by the frames of the GameObject it was started on. It ends once:
    /// finished (externComplete) or cancelled (externCancel).
    /// </summary>
    public abstract class TweenBase
    {
        public Action externComplete;
        public Action externCancel;

        internal bool done { get; private set; }

        /// <summary>
        /// Advances by dt seconds; true once the tween has reached its end.
        /// </summary>
        protected abstract bool Step(float dt);

        internal bool Update(float dt)
        {
            if (done)
            {
                return true;
            }
            if (Step(dt))
            {
                done = true;
                if (externComplete != null)
                {
                    externComplete();
                }
            }
            return done;
        }

        public virtual void Cancel()
        {
            if (done)
            {
                return;
            }
            done = true;
            if (externCancel != null)
            {
                externCancel();
            }
        }
    }
}
