using VideoOS.Diagnostics.Logging;

namespace VideoOS.IM.Server.Logger
{
    /// <summary>
    /// Provides an instance of <see cref="ILog"/>.
    /// </summary>
    public interface ILoggerProvider
    {
        /// <summary>
        /// Gets the instance of <see cref="ILog"/>.
        /// </summary>
        /// <value>
        /// The instance of <see cref="ILog"/>.
        /// </value>
        [NotNull]
        ILog Logger { get; }

        /// <summary>
        /// Gets the instance of <see cref="AuditLog.IAuditLogger"/>.
        /// </summary>
        /// <value>
        /// The instance of <see cref="AuditLog.IAuditLogger"/>.
        /// </value>
        [NotNull]
        AuditLog.IAuditLogger AuditLogger { get; }

        /// <summary>
        /// Initializes the logger.
        /// </summary>
        void InitLogger([NotNull] string loggerPath);
    }
}
