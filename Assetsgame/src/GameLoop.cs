/*
 * Boots the app and relays Unity's engine callbacks to it. Awake builds the router and app, links
 * them both ways, registers the router with Locator, sets logging and opens the app as the first
 * scene. Each fixed, normal and late frame runs the matching loop through EngineLoopManager.
 * Pausing or quitting stops the Stats play timer, and resuming starts it again.
 */
using UnityEngine;
using DraneTro.Unity;
using DraneTro.Logging;
using DraneTro.Logging.Unity;
using Assets.game.scenes;
using OEPFramework;
using Assets.game.logic.stats;

namespace Assets.game
{
    public class GameLoop : MonoBehaviour
    {
        private static AppRouter m_router = null;
        internal static AppRouter router { get { return m_router; } }

        private static App m_app = null;
        internal static App app { get { return m_app; } }

        void Awake()
        {
            Loops.Setup();
            m_router = new AppRouter();
            m_app = new App(m_router);
            // The app takes the router in its constructor, so the router can get its app only
            // after the app exists.
            m_router.SetApp(m_app);
            Locator.Register<IAppRouter>(m_router);
            
            LogManager.factory = new UnityLoggerFactory{logType = UnityLoggerFactory.LogType.SMEAL_OUTPUT};
            m_router.SetScene(() => m_app, null);
        }

        public static void Back()
        {
            // Relies on activeScene being set, which Awake does when it opens the app scene.
            m_router.activeScene.Back();
        }

        void FixedUpdate()
        {
            EngineLoopManager.Execute(Loops.FIXED_UPDATE);
        }

        void Update()
        {
            // Escape uses the same back path as callers of Back.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Back();
            }
            EngineLoopManager.Execute(Loops.UPDATE);
        }

        void LateUpdate()
        {
            EngineLoopManager.Execute(Loops.LATE_UPDATE);
        }

        // The play time counts only while the program is in front.
        void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus) { Locator.Resolve<Stats>().Stop(); } else { Locator.Resolve<Stats>().Start(); }
        }

        void OnApplicationQuit()
        {
            Locator.Resolve<Stats>().Stop();
        }
    }
}
