/*
 * Native ad kinds; CustomTemplate is the only member and the zero value.
 */
namespace GoogleMobileAds.Api {
    public enum NativeAdType {
        CustomTemplate
    }
}
