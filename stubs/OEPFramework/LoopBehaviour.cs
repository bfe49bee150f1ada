// Stand-in for OEPFramework (a library no registry serves): a plain object that runs actions in loop groups until dropped.
using System;
using System.Collections.Generic;

namespace OEPFramework {
    public class LoopBehaviour {
        private readonly List<KeyValuePair<int, Action>> m_loops = new List<KeyValuePair<int, Action>>();
        private bool m_dropped;

        protected void LoopOn(int loop, Action action) {
            m_loops.Add(new KeyValuePair<int, Action>(loop, action));
            EngineLoopManager.Add(loop, action);
        }

        /// <summary>
        /// Removes every loop registration and calls OnDrop; later calls do nothing.
        /// </summary>
        public void Drop() {
            if (m_dropped) { return; }
            m_dropped = true;
            foreach (var pair in m_loops) { EngineLoopManager.Remove(pair.Key, pair.Value); }
            OnDrop();
        }

        protected virtual void OnDrop() {}
    }
}
