/*
 * Exposes the static installer GlobalData store through the IGlobalData interface by forwarding
 * each call unchanged. Page actions and subscribers take an IGlobalData and use this wrapper in
 * their public constructors, so their internal constructors can be handed a different
 * implementation.
 */
using Globals = VideoOS.Installer.Common.GlobalData;
using VideoOS.Installer.Common.Utilities;

namespace VideoOS.Installer.RecorderPlugins
{
  internal class GlobalDataWrapper : IGlobalData
  {
    public bool GetValueAsBoolean(string parameterName)
    {
      return Globals.GetValueAsBoolean(parameterName);
    }

    public bool? GetValueAsNullableBoolean(string parameterName)
    {
      return Globals.GetValueAsNullableBoolean(parameterName);
    }

    public bool HasParameter(string parameterName)
    {
      return Globals.HasParameter(parameterName);
    }

    public void RemoveValue(string parameterName)
    {
      Globals.RemoveValue(parameterName);
    }

    public void SetValue(string parameterName, string value, string location)
    {
      Globals.SetValue(parameterName, value, location);
    }

    /// <summary>
    /// Forwards to GlobalData.ToDict; the differing name is the only adaptation made.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, string> ToDictionary()
    {
      return Globals.ToDict();
    }

    public bool TryGetValue(string parameterName, out string value)
    {
      return Globals.TryGetValue(parameterName, out value);
    }
  }
}
