/*
 * A client message inspector that calls every header factory for each outgoing message and adds
 * the headers they return. Header values are therefore produced fresh for each request, not once
 * per channel.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication
{
    internal class CustomHeaderMessageInspector : IClientMessageInspector
    {
        private IEnumerable<MessageHeaderFactoryMethod> _factoryMethods;
        public CustomHeaderMessageInspector(IEnumerable<MessageHeaderFactoryMethod> factoryMethods)
        {
            _factoryMethods = factoryMethods;
        }

        public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
        {
            Message msg = request;
            if (msg == null)
            {
                throw new System.ArgumentException("request was null");
            }
            // Factories that return null are skipped, so a factory can decide on each call whether
            // to add its header. The null return means no correlation state reaches
            // AfterReceiveReply, which does nothing.
            foreach (MessageHeaderFactoryMethod messageHeaderFactoryMethod in _factoryMethods)
            {
                MessageHeader header = messageHeaderFactoryMethod();
                if (header != null)
                {
                    msg.Headers.Add(header);
                }
            }
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }
    }
}
