/*
 * Runs a repeating offer window for the starter pack. Counting from a persisted activation time,
 * each cycle of intervalMinutes opens with an active stretch of intervalActiveMinutes. The
 * activation time is stored on first read if it is unset, and a one-second timer keeps the derived
 * properties current. Renew restarts the cycle now, and Hide moves the start back so that the
 * current window closes.
 */
using Assets.game.model.starterpack;
using DraneTro.Async;
using DraneTro.Storage;
using DraneTro.Unity;
using System;

namespace Assets.game.logic.starterpack
{
    public class Starterpack
    {
        private readonly StarterpackDef m_def;
        private readonly IStorage m_storage = Locator.Resolve<IStorage>();
        private Atom<DateTime> m_activationTimeCore;
        private Atom<DateTime> m_activationTime;

        /// <summary>
        /// This fixed key is the only one currentItem looks up; GetItem reads any other key.
        /// </summary>
        private string m_starterpackKey = "starterpack";
        private TimerAtom m_secondAtom = new TimerAtom(1);

        public Starterpack(StarterpackDef def)
        {
            m_def = def;

            m_activationTimeCore = AtomStorage.DateTimeValue(m_storage, "spack.at", default(DateTime));
            m_activationTime = Atom.Func(
                () =>
                {
                    // The first read persists the current time, so the cycle counts from when the
                    // pack was first queried.
                    if (m_activationTimeCore.value == default(DateTime))
                    {
                        m_activationTimeCore.value = DateTime.Now;
                    }
                    return m_activationTimeCore.value;
                });
        }

        public StarterpackItemDef currentItem { get { return m_def.items[m_starterpackKey]; } }

        private int currentIntervalSeconds
        {
            get
            {
                m_secondAtom.Get();
                // Position within the repeating cycle, e.g. interval 60 and 200 minutes elapsed
                // gives 20 minutes in seconds; a zero interval would divide by zero.
                return (int)(DateTime.Now - m_activationTime.value).TotalSeconds % (currentItem.intervalMinutes * 60);
            }
        }

        public bool isCurrentActive
        {
            // With a 15-minute active stretch, a position of 10 minutes is active and a position
            // of 20 minutes is not.
            get { return currentItem.enabled && currentIntervalSeconds < currentItem.intervalActiveMinutes * 60; }
        }

        public TimeSpan currentActiveTimeLeft
        {
            get
            {
                if (!isCurrentActive) return TimeSpan.Zero;
                // A 15-minute active stretch at position 600 seconds leaves 900 − 600 = 300
                // seconds.
                return TimeSpan.FromSeconds(currentItem.intervalActiveMinutes * 60 - currentIntervalSeconds);
            }
        }

        public StarterpackItemDef GetItem(string key)
        {
            return m_def.items[key];
        }

        public void Renew()
        {
            m_activationTimeCore.value = DateTime.Now;
        }

        public void Hide()
        {
            // The start moves back by exactly the active length, which puts the position at
            // intervalActiveMinutes*60. That fails the strict less-than test in isCurrentActive
            // until the next cycle begins.
            m_activationTimeCore.value = DateTime.Now - TimeSpan.FromMinutes(currentItem.intervalActiveMinutes);
        }
    }
}
