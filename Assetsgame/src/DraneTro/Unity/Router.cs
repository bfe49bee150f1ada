using System;
using System.Collections.Generic;

namespace DraneTro.Unity
{
	public interface IScene
	{
		void SetPaused(bool paused);
	}

	public interface IDroppable
	{
		void Drop();
	}

	/// <summary>
	/// The stack of scenes; the top one is active. A scene pushed without overlay pauses the one
	/// right below it while it stays above it; an overlay leaves that one running. A scene leaving
	/// the stack is dropped, then its close callback runs.
	/// </summary>
	public class Router<TScene> where TScene : class, IScene, IDroppable
	{
		private sealed class Entry
		{
			public TScene scene;
			public bool overlay;
			public Action onClose;
			public bool paused;
		}

		private readonly List<Entry> m_stack = new List<Entry>();

		public TScene activeScene
		{
			get { return m_stack.Count > 0 ? m_stack[m_stack.Count - 1].scene : null; }
		}

		public Type activeSceneType
		{
			get { return activeScene != null ? activeScene.GetType() : null; }
		}

		/// <summary>
		/// Drops every scene on the stack, top first and without resuming any, then makes the new
		/// scene the only one.
		/// </summary>
		public void SetScene(Func<TScene> factory, Action onClose = null)
		{
			while (m_stack.Count > 0)
			{
				Remove(m_stack.Count - 1, false);
			}
			Add(factory, false, onClose);
		}

		protected void PushScene(Func<TScene> factory, bool overlay = true, Action onClose = null)
		{
			Add(factory, overlay, onClose);
		}

		/// <summary>
		/// False, and nothing changes, when the scene is not on the stack or is its bottom one:
		/// there is nothing to go back to.
		/// </summary>
		protected bool RouteBack(TScene scene)
		{
			var index = m_stack.FindIndex(entry => entry.scene == scene);
			if (index < 1)
			{
				return false;
			}
			Remove(index, true);
			return true;
		}

		protected virtual void OnCreated(TScene scene)
		{
		}

		protected virtual void OnResumed(TScene scene)
		{
		}

		protected virtual void OnDropped(TScene scene)
		{
		}

		private void Add(Func<TScene> factory, bool overlay, Action onClose)
		{
			var entry = new Entry { scene = factory(), overlay = overlay, onClose = onClose };
			m_stack.Add(entry);
			UpdatePaused(m_stack.Count - 2);
			OnCreated(entry.scene);
		}

		private void Remove(int index, bool resume)
		{
			var entry = m_stack[index];
			m_stack.RemoveAt(index);
			entry.scene.Drop();
			OnDropped(entry.scene);
			if (resume)
			{
				UpdatePaused(index - 1);
			}
			if (entry.onClose != null)
			{
				entry.onClose();
			}
		}

		// A scene is paused while the scene right above it is not an overlay.
		private void UpdatePaused(int index)
		{
			if (index < 0)
			{
				return;
			}
			var entry = m_stack[index];
			var paused = index + 1 < m_stack.Count && !m_stack[index + 1].overlay;
			if (paused == entry.paused)
			{
				return;
			}
			entry.paused = paused;
			entry.scene.SetPaused(paused);
			if (!paused)
			{
				OnResumed(entry.scene);
			}
		}
	}
}
