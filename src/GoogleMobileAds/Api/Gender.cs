namespace GoogleMobileAds.Api
{
    // https://developers.facebook.com/docs/android/graph/enum.Gender.html
    /// <summary>
    /// Use the Gender class to categorize a ad request's user as falling
    /// into the male or female category.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The Gender is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The user is male.
        /// </summary>
        Male = 1,

        /// <summary>
        /// The user is female.
        /// </summary>
        Female = 2,
    }
}
