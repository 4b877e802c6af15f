/*
 * Tests the per-call ServiceContext. Create sets Current with the client identity, the calling
 * method's name and the loggers, and a second Create while one exists throws. Errors added by
 * number or by exception gather in Errors and are logged. Delete clears Current and throws when no
 * context is left. Also checks the name lookup in ErrorUtil and that ServiceOperationUtil sees an
 * anonymous client outside a WCF call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VideoOS.IXVOTEC.Base;
using VideoOS.IXVOTEC.Services.Business.Definitions.Custom;
using Xunit;

namespace VideoOS.IXVOTEC.Services.Tests
{
    public class ServiceContextTests
    {
        [Fact]
        public void ServiceContext_CollectsNamedErrorsAndLogsForOneCall()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ixvotec-" + Guid.NewGuid().ToString("N"));
            // The context is created outside the try so that a failed Create never reaches Delete;
            // both logs write into a fresh temporary folder.
            ServiceContext.Create(false, ClientAuthenticationType.Windows, "alice", "CORP", new TextLogger("Server", folder), Path.Combine(folder, "messages.log"), 0);
            try
            {
                // A context already exists, so a nested Create is refused.
                Assert.Throws<ServiceChannelException>(() => ServiceContext.Create(true, ClientAuthenticationType.Anonymous, null, null, null, null, 0));
                ServiceContext context = ServiceContext.Current;
                Assert.Equal("alice", context.ClientUserID);
                Assert.Equal(nameof(ServiceContext_CollectsNamedErrorsAndLogsForOneCall), context.MethodName);

                // -201000 maps to a named error, so its description starts with the name in
                // brackets; the two exceptions get -200000 and -200001, and the first has its
                // extra text appended.
                context.AddErrAndLog(-201000, "no such session", LogType.Internal);
                context.AddError(new InvalidOperationException("boom"), "while polling");
                context.AddError(new ServiceChannelException("channel down"));
                // Message logging is switched on before the write, so the MessageID line reaches
                // messages.log.
                context.MessageLogEnabled = true;
                context.LogToMessageLog(new List<string> { "MessageID=7" });

                Assert.Equal(new[] { -201000, -200000, -200001 }, context.Errors.Select(e => e.ErrorNumber));
                Assert.Equal("[SessionError.SessionNotFound]: no such session", context.Errors[0].ErrorDescription);
                Assert.EndsWith("Additional info: while polling", context.Errors[1].ErrorDescription);
                Assert.Contains("no such session", File.ReadAllText(Path.Combine(folder, "Server.log")));
                Assert.Contains("MessageID=7", File.ReadAllText(Path.Combine(folder, "messages.log")));
            }
            finally
            {
                ServiceContext.Delete();
            }
            // After Delete there is no context, and a second Delete throws rather than doing
            // nothing.
            Assert.Null(ServiceContext.Current);
            Assert.Throws<ServiceChannelException>(() => ServiceContext.Delete());
        }

        [Fact]
        public void ErrorUtil_NamesOnlyDefinedErrorNumbers()
        {
            Assert.Equal("MessageWatchError.WatchDataKeyDidNotMatchMsgType", ErrorUtil.GetErrorName(-204004));
            Assert.Equal("DataTransformationError.SessionIDCannotBeConvertedToGuid", ErrorUtil.GetErrorName(-204001));
            // -299999 has no defined name, so the given free text is returned unchanged.
            Assert.Equal("free text", ErrorUtil.GetErrorDescription(-299999, "free text"));
        }

        [Fact]
        public void ServiceOperationUtil_OutsideAWcfCallSeesAnAnonymousClient()
        {
            ClientSecurityInfo info = ServiceOperationUtil.GetClientInfo();
            Assert.True(info.IsAnonymous);
            Assert.Equal(ClientAuthenticationType.Anonymous, info.AuthenticationType);
            Assert.Null(ServiceOperationUtil.GetSoapAction());
            // IsAnonymous must agree with whether the native client info carries a user name.
            Assert.Equal(NativeOperationUtil.GetClientInfo().UserName == null, NativeOperationUtil.IsAnonymous);
        }
    }
}
