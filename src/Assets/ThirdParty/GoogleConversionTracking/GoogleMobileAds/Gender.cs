namespace GoogleMobileAds.Api {
    /// <summary>
    /// Gender options for setting targeting information.
    /// </summary>
    public enum Gender {
        /// <summary>
        /// Gender is not specified.
        /// </summary>
        Unknown,

        /// <summary>
        /// User's gender is male.
        /// </summary>
        Male,

        /// <summary>
        /// User's gender is female.
        /// </summary>
        Female
    }
}
