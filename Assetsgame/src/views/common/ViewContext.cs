/*
 * Shared static render state. FirstRenderScope sets FirstRender to true and returns a disposable
 * that restores the earlier value, so nested scopes used with using unwind in the right order.
 */
using System;

namespace Assets.game.views.common
{
    public static class ViewContext
    {
        public static bool FirstRender = false;

        public static int ChildIndex = 0;

        public static IDisposable FirstRenderScope()
        {
            return new FirstRenderScopeStruct(FirstRender);
        }

        private struct FirstRenderScopeStruct : IDisposable
        {
            private bool m_old;

            public FirstRenderScopeStruct(bool old)
            {
                m_old = old;
                ViewContext.FirstRender = true;
            }

            public void Dispose()
            {
                ViewContext.FirstRender = m_old;
            }
        }
    }
}
