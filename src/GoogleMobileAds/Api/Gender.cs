namespace GoogleMobileAds.Api
{
    /**
     * An enum to pass into the <c>AdRequest.Builder.SetGender()</c> method.
     */
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so it is the default value of an unset Gender.
        /// </summary>
        Unknown,

        Male,

        Female,
    }
}
