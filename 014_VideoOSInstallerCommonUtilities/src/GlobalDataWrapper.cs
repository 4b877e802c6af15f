/*
 * Instance adapter over the static Common.GlobalData store, so that callers such as LicenseUtility
 * can take any IGlobalData implementation. Every member forwards directly to the static store,
 * with no added checks or caching.
 */
namespace VideoOS.Installer.Common.Utilities
{
    public class GlobalDataWrapper : IGlobalData
    {
        public bool GetValueAsBoolean(string name)
        {
            return Common.GlobalData.GetValueAsBoolean(name);
        }

        public bool? GetValueAsNullableBoolean(string name)
        {
            return Common.GlobalData.GetValueAsNullableBoolean(name);
        }

        public bool HasParameter(string name)
        {
            return Common.GlobalData.HasParameter(name);
        }

        public void RemoveValue(string name)
        {
            Common.GlobalData.RemoveValue(name);
        }

        public void SetValue(string name, string value, string location)
        {
            Common.GlobalData.SetValue(name, value, location);
        }

        public bool TryGetValue(string name, out string value)
        {
            return Common.GlobalData.TryGetValue(name, out value);
        }
    }
}
