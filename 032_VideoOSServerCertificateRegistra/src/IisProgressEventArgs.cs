/*
 * Carries one IIS progress step as event data, either given directly or translated from an SSL
 * helper status event, so listeners see a single step enumeration.
 */
using System;
using VideoOS.Server.Admin.Utilities;

namespace VideoOS.Server.CertificateRegistration
{
    internal class IisProgressEventArgs : EventArgs
    {
        public IisProgressStep Step { get; }

        public IisProgressEventArgs(IisProgressStep step)
        {
            Step = step;
        }

        /// <summary>
        /// Rejects a null argument before reading its step; the switch then maps each of the five
        /// listed SSL steps to the IIS step of the same name.
        /// </summary>
        public IisProgressEventArgs(SslStatusEventArgs args)
        {
            if (args == null) { throw new ArgumentNullException(nameof(args)); }

            switch (args.Step)
            {
                case SslStatusStep.CreateSelfSignedCertificate:
                    Step = IisProgressStep.CreateSelfSignedCertificate;
                    break;
                case SslStatusStep.CreateSslCertificateConfiguration:
                    Step = IisProgressStep.CreateSslCertificateConfiguration;
                    break;
                case SslStatusStep.DeleteSslCertificateConfiguration:
                    Step = IisProgressStep.DeleteSslCertificateConfiguration;
                    break;
                case SslStatusStep.CreateSslBinding:
                    Step = IisProgressStep.CreateSslBinding;
                    break;
                case SslStatusStep.DeleteSslBinding:
                    Step = IisProgressStep.DeleteSslBinding;
                    break;
                // Any other SSL step value is reported as Unknown rather than throwing.
                default:
                    Step = IisProgressStep.Unknown;
                    break;
            }
        }
    }
}
