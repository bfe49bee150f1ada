/*
 * Keeps a list of views in step with an array of models. Each Render matches incoming models to
 * existing items, gives matched views their new model, creates views for unmatched models and
 * releases the rest. Two item lists swap roles on each render, so one is always free to collect
 * the next order. While a render runs, ViewContext.FirstRender and ChildIndex are set for the
 * views to read, and the old values are put back afterwards. A version counter makes pending
 * delayed renders stop once a newer Render or RemoveAll starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.game.views.common;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views
{
    public abstract class ViewListBase<TView, TViewModel> : IEnumerable<TView>
        where TView : IView<TViewModel>
    {
        /// <summary>
        /// Pairs a view with the model it was last given, so later renders can match against that
        /// model.
        /// </summary>
        private class Item
        {
            public TView view;
            public TViewModel model;
        }
        /// <summary>
        /// Incremented by Render, RemoveAll and the delayed renders. The delayed closures capture
        /// it and do nothing once it changes.
        /// </summary>
        private int m_version = 0;
        protected abstract bool AreModelsEquals(ref TViewModel a, ref TViewModel b);
        protected abstract TView OnAdded(TViewModel model);
        protected abstract void OnRemoved(TView view);

        /// <summary>
        /// After a render, m_items holds the current items in model order. m_next collects the new
        /// order during a render and then swaps with m_items.
        /// </summary>
        private List<Item> m_items = new List<Item>();
        private List<Item> m_next = new List<Item>();
        /// <summary>
        /// Starts true, is cleared at the end of each Render, and is reset from the ambient context
        /// by Activate.
        /// </summary>
        private bool m_firstRender = true;

        public int Count
        {
            get { return m_items.Count; }
        }

        public void Activate()
        {
            m_firstRender = ViewContext.FirstRender;
        }

        public void Render(TViewModel[] models, Action<TView, TViewModel> postRender = null)
        {
            if (models == null)
            {
                throw new ArgumentNullException(nameof(models));
            }

            NextVersion();
            // After a completed render, m_next is the old list that RemoveAll already emptied.
            // This only releases items left by a render that never finished.
            PrepareRender();

            var backup = ViewContext.FirstRender;
            var childIndex = ViewContext.ChildIndex;
            ViewContext.FirstRender = m_firstRender;

            for (int i = 0; i < models.Length; i++) {
                ViewContext.ChildIndex = i;

                var model = models[i];

                // This is a linear search, so one render costs O(n²) comparisons. A matched item
                // is taken out of m_items, so when two models share a key, the first reuses the
                // view and the second gets a new one.
                var item = m_items.Find((o) => AreModelsEquals(ref o.model, ref model));
                if (item == null)
                {
                    var view = OnAdded(model);
                    view.SetModel(model);
                    item = new Item { model = model, view = view };
                }
                else
                {
                    // Taking the item out keeps the RemoveAll below from releasing it.
                    m_items.Remove(item);
                    ChangeModel(item, model);
                }

                m_next.Add(item);
                if (postRender != null)
                {
                    postRender(item.view, item.model);
                }
            }

            m_firstRender = false;

            ViewContext.FirstRender = backup;
            ViewContext.ChildIndex = childIndex;

            // At this point m_items holds only the old items that matched no model. For example,
            // with old keys A, B, C and models B, D, B is reused, D is created, and A and C are
            // released here.
            RemoveAll();

            // After the swap, m_items is [B, D] in model order, and m_next is the emptied list,
            // ready for reuse.
            var tmp = m_items;
            m_items = m_next;
            m_next = tmp;
        }

        /// <summary>
        /// Marked obsolete with error set to true, so any call fails to compile. It handles one
        /// model per Timer.Run callback and reschedules itself until the array is done.
        /// </summary>
        [Obsolete("RenderDelayed is obsolete. Use Render instead", true)]
        public void RenderDelayed(TViewModel[] models, Action<TView, TViewModel> postRender = null, Action callback = null)
        {
            if (models == null)
            {
                throw new ArgumentNullException(nameof(models));
            }

            var version = NextVersion();
            PrepareRender();

            var index = 0;
            Action action = null;
            action = () =>
            {
                // A newer Render, RemoveAll or delayed render has bumped the version, so this
                // chain stops without touching the lists.
                if (version != m_version)
                {
                    return;
                }

                if (index < models.Length)
                {
                    var model = models[index++];

                    var item = m_items.Find((o) => AreModelsEquals(ref o.model, ref model));
                    if (item == null)
                    {
                        var view = OnAdded(model);
                        view.SetModel(model);
                        item = new Item { model = model, view = view };
                    }
                    else
                    {
                        m_items.Remove(item);
                        ChangeModel(item, model);
                    }

                    if (postRender != null)
                    {
                        postRender(item.view, item.model);
                    }

                    m_next.Add(item);

                    Timer.Run(action);
                }
                else
                {
                    // Once every model is placed, it finishes the same way Render does and then
                    // calls the callback.
                    RemoveAll();

                    var tmp = m_items;
                    m_items = m_next;
                    m_next = tmp;

                    if (callback != null)
                    {
                        callback();
                    }
                }
            };

            Timer.Run(action);
        }

        /// <summary>
        /// Same as the overload above, except the callback receives only the view.
        /// </summary>
        [Obsolete("RenderDelayed is obsolete. Use Render instead", true)]
        public void RenderDelayed(TViewModel[] models, Action<TView> render = null, Action callback = null)
        {
            if (models == null)
            {
                throw new ArgumentNullException(nameof(models));
            }

            var version = NextVersion();
            PrepareRender();

            var index = 0;
            Action action = null;
            action = () =>
            {
                if (version != m_version)
                {
                    return;
                }

                if (index < models.Length)
                {
                    var model = models[index++];

                    var item = m_items.Find((o) => AreModelsEquals(ref o.model, ref model));
                    if (item == null)
                    {
                        var view = OnAdded(model);
                        view.SetModel(model);
                        item = new Item { model = model, view = view };
                    }
                    else
                    {
                        m_items.Remove(item);
                        ChangeModel(item, model);
                    }

                    if (render != null)
                    {
                        render(item.view);
                    }

                    m_next.Add(item);

                    Timer.Run(action);
                }
                else
                {
                    RemoveAll();

                    var tmp = m_items;
                    m_items = m_next;
                    m_next = tmp;

                    if (callback != null)
                    {
                        callback();
                    }
                }
            };

            Timer.Run(action);
        }

        public void RemoveAll()
        {
            // Bumping the version also stops any pending delayed render.
            NextVersion();
            RemoveAllAndClear(m_items);
        }

        private void PrepareRender()
        {
            RemoveAllAndClear(m_next);
        }

        private void RemoveAllAndClear(List<Item> list)
        {
            if (list.Count == 0)
            {
                return;
            }

            foreach (var item in list)
            {
                // The model is reset before OnRemoved, so a released view does not keep the old
                // model.
                item.view.ResetModel();
                OnRemoved(item.view);
            }

            list.Clear();
        }

        private int NextVersion()
        {
            return ++m_version;
        }

        private void ChangeModel(Item item, TViewModel model)
        {
            // Stores the new model on the item and passes it to the view in one step, so the two
            // cannot drift apart.
            item.view.SetModel(item.model = model);
        }

        /// <summary>
        /// Yields the views in the model order of the last completed render.
        /// </summary>
        public IEnumerator<TView> GetEnumerator()
        {
            foreach (var item in m_items)
            {
                yield return item.view;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns the view at a position in the last rendered model order.
        /// </summary>
        public TView GetViewAt(int index)
        {
            if (index < 0 || index > m_items.Count)
            {
                throw new ArgumentNullException(nameof(index));
            }

            return m_items[index].view;
        }
    }
}
