/*
 * Three gender values; Unknown is the zero default, so an unset field reads as Unknown.
 */
namespace GoogleMobileAds.Api {
    public enum Gender {
        Unknown, Male, Female
    }
}
