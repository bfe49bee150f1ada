/*
 * Preloader screen that eases a slider toward the view model's progress each frame and switches
 * between a loading panel and an auth panel. ShowAuth stores a callback; the play button calls it
 * with false and the auth button with true. The callback is cleared after its first call, so later
 * presses do nothing until ShowAuth runs again.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.game.views.preloader
{
    public sealed class PreloaderView : UIAnimatedView<IPreloaderViewModel>
    {
        public UnityEngine.UI.Slider m_progress;
        public TMP_Text m_versionText;
		public GameObject m_loadingRoot;
		public GameObject m_authRoot;
		public Button m_playButton;
		public Button m_authButton;
		public GameObject m_adsLock;

		public float m_progressSpeed = 200f;
        public string m_versionFormat = "v{0}";

		private Action<bool> m_callback;

		protected override void Awake()
        {
            base.Awake();

			m_playButton.onClick.AddListener(() =>
			{
				if (m_callback != null)
				{
					m_callback(false);
					m_callback = null;
				}
			});

			m_authButton.onClick.AddListener(() =>
			{
				if (m_callback != null)
				{
					m_callback(true);
					m_callback = null;
				}
			});
		}

        protected override void Activate()
        {
            base.Activate();

            m_versionText.text = string.Format(m_versionFormat, Application.version);
		}

		// Update is called once per frame
		void Update()
		{
			if (model == null) { return; }

            // MoveTowards caps each frame's change at m_progressSpeed times deltaTime; at 200 and
            // a 0.02 s frame the bar moves at most 4 units.
            m_progress.value = Mathf.MoveTowards(m_progress.value, model.progress.value, m_progressSpeed * Time.deltaTime);
		}

		public void ShowAuth(Action<bool> callback)
		{
			m_callback = callback;
			SetAuth(true);
		}

		public void ShowLoading()
		{
			SetAuth(false);
		}

		void SetAuth(bool auth)
		{
			m_authRoot.SetActive(auth);
			m_loadingRoot.SetActive(!auth);
			m_adsLock.SetActive(false);
		}

		public void SetAds(bool visible)
		{
			m_adsLock.SetActive(visible);
		}
	}
}
