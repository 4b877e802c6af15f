/*
 * Supplies CancellationTokenSource instances through one replaceable factory method.
 */
using System.Threading;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public interface ICancellationTokenSourceFactory
    {
        CancellationTokenSource CreateTokenSource();
    }
}
