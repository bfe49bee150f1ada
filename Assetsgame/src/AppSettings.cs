using Assets.game.model.shared.award;
using Assets.game.scenes;
using UnityEngine;

namespace Assets.game
{
    [CreateAssetMenu]
    public sealed class AppSettings : ScriptableObject
    {
        [SerializeField]
        private SpriteAtlas[] m_resourceAtlases;

		[SerializeField, Space(10), HeaderAttribute("Server")]
        private string m_serverApiUrl;

		[SerializeField]
		private string m_serverCryptKey;

		[SerializeField]
		private string m_progressCryptKey;

		[SerializeField]
		private string m_assetBundlesPath;

		[SerializeField, Header("Config")]
		private string m_applicationName;

		[SerializeField]
		private int m_applicationBuild;

		[SerializeField]
		private string m_serverVersionUrl;

		[SerializeField]
		private string m_progressPath = "UserLocalData.dat";

		[SerializeField]
		private string m_dataCryptKey;

		[System.Serializable]
		public class PlatformDependentString
		{
			public string android;
			public string ios;

#if UNITY_EDITOR
			public string editor;
#endif

			public string current
			{
				get
				{
#if UNITY_ANDROID
					return android;
#endif
#if UNITY_IOS
                    return ios;
#endif

#if UNITY_EDITOR
					return editor;
#endif
				}
			}
		}


		[HeaderAttribute("Store Urls")]
		[SerializeField]
		private PlatformDependentString m_storeUrl;

		[HeaderAttribute("HockeyApp")]
		[SerializeField]
		private PlatformDependentString m_hockeyAppID;

        [HeaderAttribute("Admob Ads")]
        [SerializeField]
        private PlatformDependentString m_appID;

		[SerializeField]
		private PlatformDependentString m_bannerAdUnitID;

		[SerializeField]
		private PlatformDependentString m_interstitialAdUnitID;

		[SerializeField]
		private PlatformDependentString m_rewardedAdUnitID;

        public SpriteAtlas[] resourceAtlases
        {
			get => m_resourceAtlases;
		}

		public string admobAppID
		{
			get => m_appID.current;
		}

		public string admobBannerAdUnitID
		{
			get => m_bannerAdUnitID.current;
		}

		public string admobInerstitialAdUnitID
		{
			get => m_interstitialAdUnitID.current;
		}

		public string admobRewardedAdUnitID
		{
			get => m_rewardedAdUnitID.current;
		}

		public string hockeyAppID
		{
			get => m_hockeyAppID.current;
		}

		public string serverApiUrl
		{
			get => m_serverApiUrl;
		}

		public string serverCryptKey
		{
			get => m_serverCryptKey;
		}

		public string progressPath
		{
			get => m_progressPath;
		}

		public string progressCryptKey
		{
			get => m_progressCryptKey;
		}

		public string applicationName
		{
			get
			{
				return cloudManifest != null ? cloudManifest.cloudBuildTargetName : m_applicationName;
			}
		}

		public int applicationBuild
		{
			get
			{
				return cloudManifest != null ? cloudManifest.buildNumber : m_applicationBuild;
			}
		}

		public string serverVersionUrl
		{
			get => ApplyProps(m_serverVersionUrl);
		}

		public string dataCryptKey
		{
			get => m_dataCryptKey;
		}

        public string updateLink
        {
			get => ApplyProps(m_storeUrl.current);
		}

        public string storeUrl
        {
			get => ApplyProps(m_storeUrl.current);
		}

        public string assetBundlesPath
        {
			get => ApplyProps(m_assetBundlesPath);
        }

        private string ApplyProps(string path)
        {
            return path.Replace("<APPNAME>", applicationName).Replace("<IDENTIFIER>", Application.identifier);
        }

		CloudBuildManifest m_cloudManifest;

		internal CloudBuildManifest cloudManifest 
        {
            get
            {
                if(m_cloudManifest == null)
                {
					LoadCloudManifest();
				}

                return m_cloudManifest;
            }
        }
		
        private void LoadCloudManifest()
        {
            var textAsset = (TextAsset)Resources.Load(Defines.System.UnityCloudBuildManifest);
            m_cloudManifest = textAsset != null ? JsonUtility.FromJson<CloudBuildManifest>(textAsset.text) : null;
        }
    }
}
