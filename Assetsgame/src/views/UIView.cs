using System;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views
{
    /// <summary>
    /// A view bound to a model. Render runs when the model is set and again whenever an atom it
    /// read changes, until the model is reset.
    /// </summary>
    public abstract class UIView<TModel> : MonoBehaviour, IView<TModel>
    {
        /// <summary>
        /// Tracks the atoms its getter reads, as any atom, but is run and stopped directly instead
        /// of being read: a view set up inside another view's Render (a list item) is not a source
        /// of that one, so it keeps rendering after that one renders again.
        /// </summary>
        private sealed class RenderAtom : Atom<int>
        {
            private readonly Func<int> m_getter;

            public RenderAtom(Func<int> getter) : base(getter, null)
            {
                m_getter = getter;
            }

            public void Run()
            {
                Compute(m_getter);
            }

            public void Stop()
            {
                // Reading nothing releases every source.
                Compute(() => 0);
            }
        }

        private TModel m_model;
        private RenderAtom m_render;

        public TModel model
        {
            get { return m_model; }
        }

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        public void SetModel(TModel model)
        {
            if (m_render != null)
            {
                ResetModel();
            }

            m_model = model;
            Activate();

            // A change of an atom Render read runs it again.
            m_render = new RenderAtom(() =>
            {
                Render();
                return 0;
            });
            m_render.Run();
        }

        public void ResetModel()
        {
            if (m_render != null)
            {
                m_render.Stop();
                m_render = null;
                Deactivate();
            }

            m_model = default(TModel);
        }

        protected virtual void Awake()
        {
        }

        protected virtual void Activate()
        {
        }

        protected virtual void Deactivate()
        {
        }

        protected virtual void Render()
        {
        }

        protected virtual void OnDisable()
        {
        }

        public virtual Future Show()
        {
            gameObject.SetActive(true);
            return Future.Value();
        }

        public virtual Future Hide()
        {
            gameObject.SetActive(false);
            return Future.Value();
        }

        public Future HideAndDrop()
        {
            return Hide().Then(() =>
            {
                ResetModel();
                Destroy(gameObject);
            });
        }
    }
}
