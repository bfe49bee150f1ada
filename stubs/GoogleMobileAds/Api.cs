// Stand-in for the GoogleMobileAds SDK (no registry serves it): the Api types GoogleMobileAds/Common names.
using System;

namespace GoogleMobileAds.Api {
    public class AdRequest {}

    public class CustomNativeEventArgs : EventArgs {}

    public class AdFailedToLoadEventArgs : EventArgs {}
}
