namespace BMSInstallHelpers
{
    /// <summary>
    ///     A service the application server installs: its executable and the name it is registered under.
    /// </summary>
    public struct BMS_SERVICES
    {
        public readonly string ServiceExecutable;
        public readonly string DisplayName;

        public BMS_SERVICES( string serviceExecutable, string displayName )
        {
            ServiceExecutable = serviceExecutable;
            DisplayName = displayName;
        }
    }
}
