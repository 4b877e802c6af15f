using System;
using System.Runtime;
using System.IO;

namespace TorteLor.Utils.src
{
  public static class StartupHelper
  {
    /// <summary>
    /// Static and never reset, so the profile root is set at most once per AppDomain.
    /// </summary>
    static bool _isProfileRootSet = false;

    /// <summary>
    /// Ritorna il percorso del folder ApplicationData\TorteLor\LuaEd
    /// </summary>
    public static string ApplicationDataPath
    {
      get
      {
        // Per-user roaming application data folder, with TorteLor\LuaEd below it.
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"TorteLor\LuaEd");
      }
    }

    /// <summary>
    /// Restituisce il percorso di un folder immediatamente inferiore al folder ApplicationDataPath
    /// </summary>
    /// <param name="subPath">Nome del folder</param>
    /// <returns>Il percorso del folder</returns>
    public static string GetApplicationDataPath(string subPath)
    {
      string path = StartupHelper.ApplicationDataPath;
      if (!string.IsNullOrEmpty(subPath))
      {
        path = Path.Combine(path, subPath);
      }

      return path;
    }

    /// <summary>
    /// Abilita la gestione della MutiCoreJIT per un profilo specifico.
    /// Può essere richiamata una volta sola per l'intero applicativo nel punto in cui si intende
    /// comunicare al compilatore JIT il nome del profilo in uso.
    /// </summary>
    /// <param name="profileName">Il nome del profilo in utilizzo</param>
    public static void ActivateMultiCoreJit(string profileName)
    {
      if (!_isProfileRootSet)
      {
        // Set before the work below, so if creating the folder throws, later calls skip
        // SetProfileRoot and still go on to StartProfile.
        _isProfileRootSet = true;

        // Percorso della cartella in ApplicationData
        string appCachePath = GetApplicationDataPath(@"AppCache");

        // Preparazione della cartella di destinazione del profilo
        // N.b.: La cartella va preparata prima di richiamare il metodo SetProfileRoot
        if (!Directory.Exists(appCachePath))
        {
          Directory.CreateDirectory(appCachePath);
        }

        // SetProfileRoot needs an existing folder; without it no profile is written.
        ProfileOptimization.SetProfileRoot(appCachePath);
      }
      // The profile name is the executable name without extension plus the given name, e.g.
      // "acad.Bom" for acad.exe and "Bom"; each call starts a new profile.
      ProfileOptimization.StartProfile(string.Format("{0}.{1}", Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName), profileName));
    }
  }
}
