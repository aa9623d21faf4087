namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender values for users.
    /// </summary>
    public enum Gender
    {
        // Unknown gender.
        Unknown,

        // Male gender.
        Male,

        // Female gender
        Female,
    }
 }
