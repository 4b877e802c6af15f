/*
 * Provides an EnvironmentManager for plugin code running inside the installer. It reports a
 * standalone environment, sets the company folder option, and turns exception handling and
 * messaging into no-ops.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VideoOS.Platform;
using VideoOS.Platform.Messaging;

namespace EventServerTaskPlugin.AccessControlCategories
{
    internal sealed class EventServerInstallerEnvironmentManager : EnvironmentManager
    {
        public EventServerInstallerEnvironmentManager()
        {
            // Sets the company folder option to the same short company name used in the
            // installer's paths.
            EnvironmentOptions["CompanyNameFolder"] = EventServerOemResources.CompanyNameShort;
        }

        public override EnvironmentType EnvironmentType => EnvironmentType.Standalone;
        /// <summary>
        /// All four exception overrides discard the exception, so failures reported through the
        /// environment leave no trace.
        /// </summary>
        public override void ExceptionHandler(string where, Exception exception){}
        public override void ExceptionHandler(string nameOfClass, string where, Exception exception){}
        public override void ExceptionDialog(string where, Exception exception){}
        public override void ExceptionDialog(string nameOfClass, string where, Exception exception){}
        /// <summary>
        /// Returns null and never calls the receiver, and SendMessage returns an empty collection,
        /// so callers get no replies.
        /// </summary>
        public override object RegisterReceiver(MessageReceiver messageReceiver, MessageFilter messageFilter)
        {
            return null;
        }
        public override void UnRegisterReceiver(object registeredReceiver){}
        public override Collection<object> SendMessage(Message message, FQID destination, FQID sender)
        {
            return new Collection<object>();
        }

        public override void PostMessage(Message message, FQID destination, FQID sender){}
        /// <summary>
        /// Has no setter, so it always reports false.
        /// </summary>
        public override bool ApplicationLoggedOn { get; }
        public override bool TraceFunctionCalls { get; set; }
        /// <summary>
        /// Returns a new empty list on each read.
        /// </summary>
        public override List<string> MessageIdList => new List<string>();
    }
}
