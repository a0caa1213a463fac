namespace ChartboostSDK
{
    /// <summary>
    /// Special iOS enum. Used to indicate how the Chartboost SDK supports the iOS status bar.
    /// </summary>
    public enum CBStatusBarBehavior
    {
        /// <summary>
        /// Used to indicate that the status bar should be ignored.
        /// </summary>
        Ignore,

        /// <summary>
        /// Used to indicate that the status bar buttons should be respected, but not it's background.
        /// </summary>
        RespectButtons,

        /// <summary>
        /// Used to indicate that the status bar background and buttons should be respected. This is the default.
        /// </summary>
        Respect
    }
}
