/*
 * Steps through a fixed sequence of daily awards. currentDay starts at 0, meaning not started, and
 * nextTakeBonusTime holds when the next award can be taken; both are persisted in local storage.
 * timeToNextBonus refreshes every second and is null when no day is active or the sequence is past
 * its last award, otherwise it holds the remaining time clamped at zero. canGetNextBonus turns
 * true at zero, and ActivateNextBonus advances the day and restarts the wait.
 */
using Assets.game.model.shared.award;
using Assets.game.model.weekBonus;
using DraneTro.Async;
using DraneTro.Storage;
using DraneTro.Unity;
using System;

namespace Assets.game.logic.weekBonus
{
    public class WeekBonus
    {
        private readonly WeekBonusDef m_def;
        private readonly IStorage m_localStorage = Locator.Resolve<IStorage>(Defines.ServiceNames.LocalStorage);
        private TimerAtom m_timer = new TimerAtom(1);

        public WeekBonus(WeekBonusDef def)
        {
            m_def = def;

            currentDay = AtomStorage.IntValue(m_localStorage, "dailyBonusCurrentDay", 0);
            nextTakeBonusTime = AtomStorage.DateTimeValue(m_localStorage, "dailyBonusNextBonusTime", default(DateTime));
            // Unset storage gives a first deadline of now plus firstInterval.
            if (nextTakeBonusTime.value == default(DateTime)) nextTakeBonusTime.value = DateTime.Now + m_def.firstInterval;

            timeToNextBonus = Atom.Func(() =>
            {
                m_timer.Get();
                var currDay = currentDay.value;
                // With 7 awards, day 0 and day 8 both give null; days 1 to 7 give a countdown.
                if (currDay == 0 || currDay > m_def.awards.Length) return default(TimeSpan?);
                var span = nextTakeBonusTime.value - DateTime.Now;
                return span <= TimeSpan.Zero ? TimeSpan.Zero : span;
            });

            canGetNextBonus = Atom.Func(() =>
            {
                var timeLeft = timeToNextBonus.value;
                if (timeLeft == null) return false;
                // The null check already covers HasValue; the result is true only when the wait
                // has fully run out.
                return timeLeft.HasValue && timeLeft.Value == TimeSpan.Zero;
            });
        }

        public Atom<int> currentDay { get; private set; }

        private Atom<DateTime> nextTakeBonusTime { get; set; }

        public IAtom<TimeSpan?> timeToNextBonus { get; private set; }

        public IAtom<bool> canGetNextBonus { get; private set; }

        public int daysCount
        {
            get { return m_def.awards.Length; }
        }

        public string GetTypeByDay(int day)
        {
            // Days are 1-based: day 1 maps to index 0, and 0 or anything beyond the array throws.
            if (day <= 0 || day > m_def.types.Length) throw new IndexOutOfRangeException("day");
            return m_def.types[day - 1];
        }

        public AwardDef GetAwardByDay(int day)
        {
            if (day <= 0 || day > m_def.awards.Length) throw new IndexOutOfRangeException("day");
            return m_def.awards[day - 1];
        }

        public void ActivateNextBonus()
        {
            // The first activation moves from 0 to 1 and uses firstInterval; every later one adds
            // a day and waits the regular interval.
            if (currentDay.value == 0)
            {
                currentDay.value = 1;
                currentDay.ForceUpdate();
                nextTakeBonusTime.value = DateTime.Now + m_def.firstInterval;
                nextTakeBonusTime.ForceUpdate();
                return;
            }
            ++currentDay.value;
            currentDay.ForceUpdate();
            nextTakeBonusTime.value = DateTime.Now + m_def.interval;
            nextTakeBonusTime.ForceUpdate();
        }
    }
}
