/*
 * Enumerates five license outcomes: ok, error, fatal, demo and expired demo.
 */
using System.Windows.Forms;
using Newtonsoft.Json;

namespace TorteLor.Utils
{
    public enum LicModeEnum
    {
        licOk,
        licError,
        licFatal,
        licDemo,
        licDemoExpired
    }
}
