namespace GooglePlayGames {
  // simple class to keep track of the version strings.  This will be checked
  // to ensure the native half of the code is the same version as the cs half.
  //
  // Note: this shouldn't need to be obfuscated, as stripping will remove it
  // and the string is only used for comparison.
    public class PluginVersion {
      // Version is YYMM + 2 digit sequence number.
      public const int VersionInt = 2304;
      /// <summary>
      /// Must change together with VersionInt so both halves report the same version.
      /// </summary>
      public const string VersionString = "0.9.00";
    // plugin must have this version of Google Play Services to work.
    public const long MinGmsCoreVersionCode = 4234030L;
    }
}
