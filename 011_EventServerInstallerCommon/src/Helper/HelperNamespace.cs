namespace EventServerInstallerCommon.Helper
{
  /// <summary>
  /// Holds the namespace that 043 imports; none of its helpers is called by the parts in this repository.
  /// </summary>
  internal static class HelperNamespace
  {
  }
}
