/*
 * Holds app-wide settings as a Unity ScriptableObject asset that CreateAssetMenu lets you create
 * from the editor's Create menu and fill in through the inspector. Each serialized private field
 * is exposed by a read-only property. Per-platform values are grouped in PlatformDependentString,
 * and every property built on it goes through its current getter, so they return the Android
 * string. storeUrl also puts the running app's bundle identifier into the stored link.
 */
using System;
using UnityEngine;

namespace Assets.game.scenes {
    /// <summary>
    /// Config asset for server, local progress, store links, advertising and platform IDs.
    /// </summary>
    [CreateAssetMenu]
    public sealed class AppSettings : ScriptableObject {
        /// <summary>
        /// The property returns this array itself, not a copy, so changing its elements changes the
        /// loaded asset's data.
        /// </summary>
        [SerializeField] private SpriteAtlas[] m_resourceAtlases;

        #region Server
        /// <summary>
        /// Space and Header only lay out the inspector; they do not change any stored value.
        /// </summary>
        [Space(10)]
        [Header("Server")]

        [SerializeField] private string m_serverApiUrl;

        [SerializeField] private string m_serverCryptKey;
        #endregion Server

        #region Progress
        /// <summary>
        /// File name for local progress, encrypted with progressCryptKey.
        /// </summary>
        [SerializeField] private string m_progressPath = "UserLocalData.dat";

        [SerializeField] private string m_progressCryptKey;
        #endregion Progress

        #region Config
        [Header("Config")]

        [SerializeField] private string m_applicationName;

        /// <summary>
        /// An int with no initializer, so it reads 0 until it is set in the asset.
        /// </summary>
        [SerializeField] private int m_applicationBuild;

        [SerializeField] private string m_serverVersionUrl;

        [SerializeField] private string m_serverConfigUrl;

        [SerializeField] private string m_dataCryptKey;
        #endregion Config

        #region Store Urls
        [Header("Store Urls")]
        [SerializeField] private PlatformDependentString m_storeUrl;
        #endregion Store Urls

        #region Appodeal
        [Header("Appodeal")]

        [SerializeField] private string m_appodealAndroidKey;

        [SerializeField] private string m_appodealIosKey;
        #endregion Appodeal

        #region HockeyApp
        [Header("HockeyApp")]

        [SerializeField] private PlatformDependentString m_hockeyAppID;
        #endregion HockeyApp

        #region VK
        [Header("VK")]

        [SerializeField] private int m_vkAppID;
        #endregion VK

        #region Admob
        [Header("Admob Ads")]

        [SerializeField] private PlatformDependentString m_appID;

        /// <summary>
        /// Each ad ID holds one string per platform, and the properties below pick one of them
        /// through current.
        /// </summary>
        [SerializeField] private PlatformDependentString m_bannerAdUnitID;

        [SerializeField] private PlatformDependentString m_interstitialAdUnitID;

        [SerializeField] private PlatformDependentString m_rewardedAdUnitID;
        #endregion Admob

        public int vkAppID { get { return m_vkAppID; } }
        public SpriteAtlas[] resourceAtlases { get { return m_resourceAtlases; } }
        public string admobAppID { get { return m_appID.current; } }
        public string admobBannerAdUnitID { get { return m_bannerAdUnitID.current; } }
        public string admobInterstitialAdUnitID { get { return m_interstitialAdUnitID.current; } }
        public string admobRewardedAdUnitID { get { return m_rewardedAdUnitID.current; } }
        public string hockeyAppID { get { return m_hockeyAppID.current; } }
        /// <summary>
        /// These getters return the serialized fields as stored, with no checks or defaults
        /// applied.
        /// </summary>
        public string serverApiUrl { get { return m_serverApiUrl; } }
        public string serverCryptKey { get { return m_serverCryptKey; } }
        public string progressPath { get { return m_progressPath; } }
        public string progressCryptKey { get { return m_progressCryptKey; } }
        public string applicationName { get { return m_applicationName; } }
        public int applicationBuild { get { return m_applicationBuild; } }
        public string serverVersionUrl { get { return m_serverVersionUrl; } }
        public string serverConfigUrl { get { return m_serverConfigUrl; } }
        public string dataCryptKey { get { return m_dataCryptKey; } }
        /// <summary>
        /// Always returns the Android key; the iOS key is never read here.
        /// </summary>
        public string appodealKey { get { return m_appodealAndroidKey; } }
        /// <summary>
        /// Unlike storeUrl, this keeps the placeholder unreplaced.
        /// </summary>
        public string updateLink { get { return m_storeUrl.current; } }
        /// <summary>
        /// Replaces the placeholder with the running app's bundle identifier; throws if the store
        /// URL is null.
        /// </summary>
        public string storeUrl { get { return m_storeUrl.current.Replace("<IDENTIFIER>", Application.identifier); } }

        /// <summary>
        /// Serializable lets Unity store the two strings and show them as one nested group in the
        /// inspector.
        /// </summary>
        [Serializable]
        public class PlatformDependentString {
            public string android;

            /// <summary>
            /// Edited alongside android, but nothing in this class reads it.
            /// </summary>
            public string ios;

            /// <summary>
            /// Always the Android value, on any platform.
            /// </summary>
            public string current {
                get { return android; }
            }
        }
    }
}
