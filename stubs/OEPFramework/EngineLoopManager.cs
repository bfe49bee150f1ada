// Stand-in for OEPFramework (a library no registry serves): runs the actions registered into a loop group.
using System;
using System.Collections.Generic;

namespace OEPFramework {
    public static class EngineLoopManager {
        private static readonly Dictionary<int, List<Action>> m_loops = new Dictionary<int, List<Action>>();

        internal static void Setup(params int[] loops) {
            m_loops.Clear();
            foreach (var loop in loops) { m_loops.Add(loop, new List<Action>()); }
        }

        internal static void Add(int loop, Action action) { m_loops[loop].Add(action); }

        internal static void Remove(int loop, Action action) { m_loops[loop].Remove(action); }

        /// <summary>
        /// Runs the group's actions in registration order. Actions added during the pass wait for the
        /// next one; an action removed during the pass does not run.
        /// </summary>
        public static void Execute(int loop) {
            var actions = m_loops[loop];
            foreach (var action in actions.ToArray()) {
                if (actions.Contains(action)) { action(); }
            }
        }
    }
}
