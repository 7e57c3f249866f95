namespace GoogleMobileAds.Api
{
    // An enum representing the gender of the user.
    public enum Gender
    {
        /// Unknown gender.
        Unknown,
        /// Male gender.
        Male,
        /// Female gender.
        Female
    }
}
