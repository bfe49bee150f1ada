/*
 * Holds named ad gates, each a list of actions built from config, plus named integer getters that
 * those actions can read. RegisterVariable and RegisterActions must run before a name is used,
 * because every lookup throws ArgumentOutOfRangeException on an unknown name. CheckActions passes
 * only when every action of a key passes. UseActions and ViewActions forward the use and view
 * events to each action so it can update its own state. OnActionsChecked polls CheckActions on a
 * timer until the gate opens.
 */
using System;
using System.Collections.Generic;
using Assets.game.logic.ads.actions;
using Assets.game.model.ads;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.logic.ads {
    internal class AdsEngine {

        /// <summary>
        /// Actions per gate key; Dictionary.Add throws if the same key is registered twice.
        /// </summary>
        private readonly Dictionary<string, IAction[]> m_actions = new Dictionary<string, IAction[]>();
        /// <summary>
        /// Getters per variable name, read fresh on every GetVariable call; registering a name
        /// twice throws.
        /// </summary>
        private readonly Dictionary<string, Func<int>> m_numberVariables = new Dictionary<string, Func<int>>();

        public AdsEngine () {
			
        }

        /// <summary>
        /// The first check runs through Timer.Run. Each failed check schedules one retry after
        /// intervalSeconds, so polling continues until the gate passes, and then callback is called
        /// once.
        /// </summary>
        public void OnActionsChecked (string key, float intervalSeconds, Action callback) {
            // poll is declared as null first so that the lambda can refer to itself when it
            // reschedules.
            Action poll = null;
            poll = () => {
                if (CheckActions(key)) {
                    callback();
                } else {
                    DraneTro.Async.Timer.Delayed(intervalSeconds, poll);
                }
                
            };
            DraneTro.Async.Timer.Run(poll);
        }


        public void RegisterVariable (string name, Func<int> getter) {
            m_numberVariables.Add(name, getter);
        }

        public void RegisterActions (string key, AdsItemDef def) {
            IAction[] actions = new IAction[def.actions.Length];
            for (int i = 0; i < actions.Length; i++) {
                // If building any action throws, m_actions.Add below is never reached, so the key
                // stays unregistered rather than half built.
                actions[i] = CreateAction(def.actions[i]);
            }
            m_actions.Add(key, actions);
        }

        public int GetVariable (string name) {
            Func<int> getter;
            if (!m_numberVariables.TryGetValue(name, out getter)) {
                throw new ArgumentOutOfRangeException("name", "Variable name " + name + " not registered");
            }
            return getter();
        }

        public bool CheckActions (string name) {
            IAction[] actions;
            if (!m_actions.TryGetValue(name, out actions)) {
                throw new ArgumentOutOfRangeException("name", name);
            }

            // Stops at the first failing action, so later actions are neither checked nor logged;
            // an empty action list passes.
            foreach (var item in actions) {
                if (!item.IsTrue(name)) {
                    return false;
                }
            }
            return true;
        }

        public void UseActions (string name) {
            IAction[] actions;
            if (!m_actions.TryGetValue(name, out actions)) {
                throw new ArgumentOutOfRangeException("name", name);
            }

            foreach (var item in actions) {
                item.OnUse();
            }
        }

        public void ViewActions (string name) {
            IAction[] actions;
            if (!m_actions.TryGetValue(name, out actions)) {
                throw new ArgumentOutOfRangeException("name", name);
            }

            foreach (var item in actions) {
                item.OnView();
            }
        }

        /// <summary>
        /// Maps def.type to an action class. Compare actions receive this engine so they can read
        /// registered variables.
        /// </summary>
        IAction CreateAction (AdsActionDef def) {
            switch (def.type) {
                case "compare":	return new CompareNumberAction(def, this);
                case "interval_minutes": return new IntervalMinutesAction(def);
                case "roulette_gold_fee_percent": return new RouletteGoldFeePercentAction(def);
                default: throw new ArgumentOutOfRangeException("type", def.type);	
            }
        }
    }
}
