using System;
using System.Collections.Generic;
using VideoOS.Platform.Primitives;

namespace VideoOS.Database
{
    public class MediaDbFactory : IMediaDbFactory
    {
        public static IMediaDbFactory Instance => _mediaDbFactory;
        /// <summary>
        /// One shared instance is created when the type is first used and handed out through
        /// Instance; the factory keeps no state of its own, so sharing it is harmless.
        /// </summary>
        private static readonly MediaDbFactory _mediaDbFactory = new MediaDbFactory();

        /// <summary>
        /// Creates a new multiproxy object.
        /// </summary>
        public IMultiProxy CreateMultiproxy()
        {
            return new MultiProxy();
        }

        /// <summary>
        /// Creates a multiclient object for the given multiproxy.
        /// </summary>
        /// <param name="multiproxy">The multiproxy the client works with.</param>
        public IMultiClient CreateMulticlient(IMultiProxy multiproxy)
        {
            // The client is bound to the given multiproxy, so the proxy must be created first,
            // usually with CreateMultiproxy.
            return new MultiClient(multiproxy);
        }

        /// <summary>
        /// Creates a new table distribution object.
        /// </summary>
        public ITableDistribution CreateTableDistribution()
        {
            return new TableDistribution();
        }

        /// <summary>
        /// A local server can be created.
        /// </summary>
        public IServer CreateServer()
        {
            return new Server();
        }

        /// <summary>
        /// A local client can be created.
        /// </summary>
        public IClient CreateClient()
        {
            return new Client();
        }

        /// <summary>
        /// Specific direct connection attributes can be created.
        /// </summary>
        /// <param name="server">The server to connect to directly.</param>
        public IConnectionAttributes CreateConnectionAttributesDirect(IServer server)
        {
            // The cast to Server means only servers from CreateServer or other Server instances
            // are accepted; any other IServer implementation throws InvalidCastException.
            return ConnectionAttributeFactory.CreateDirect((Server)server);
        }

        /// <summary>
        /// Specific socket connection attributes can be created.
        /// </summary>
        /// <param name="host">The host to connect to.</param>
        /// <param name="port">The port to connect to.</param>
        /// <param name="useSsl">Whether SSL is used.</param>
        public IConnectionAttributes CreateConnectionAttributesSocketAnonymous(string host, int port, bool useSsl)
        {
            return ConnectionAttributeFactory.CreateSocketAnonymous(host, port, useSsl);
        }

        /// <summary>
        /// Specific socket connection attributes can be created.
        /// </summary>
        /// <param name="host">The host to connect to.</param>
        /// <param name="port">The port to connect to.</param>
        /// <param name="token">The authentication token.</param>
        /// <param name="useSsl">Whether SSL is used.</param>
        public IConnectionAttributes CreateConnectionAttributesSocketToken(string host, int port, string token, bool useSsl)
        {
            // Unlike the anonymous variant, this passes a token so the socket connection is
            // authenticated.
            return ConnectionAttributeFactory.CreateSocketToken(host, port, token, useSsl);
        }

        /// <summary>
        /// A single record built from the given subrecords.
        /// </summary>
        /// <param name="subRecords">The subrecords of the record.</param>
        public IRecord CreateRecord(List<SubRecord> subRecords)
        {
            // The record is built from the caller's list as given; this method does not check
            // whether the list is empty or ordered.
            return new Record(subRecords);
        }

        /// <summary>
        /// A single record covering the given time interval.
        /// </summary>
        /// <param name="beginTimestamp">The start of the record.</param>
        /// <param name="endTimestamp">The end of the record.</param>
        public IRecord CreateRecord(DateTime beginTimestamp, DateTime endTimestamp)
        {
            // The cast picks the byte-array constructor overload, so the record covers the
            // interval but carries no data.
            return new Record(beginTimestamp, endTimestamp, (byte[])null);
        }

        /// <summary>
        /// A single subrecord.
        /// </summary>
        /// <param name="beginTimestamp">The start of the subrecord.</param>
        /// <param name="endTimestamp">The end of the subrecord.</param>
        /// <param name="data">The data of the subrecord.</param>
        public SubRecord CreateSubRecord(DateTime beginTimestamp, DateTime endTimestamp, ReadOnlySharedBuffer data)
        {
            // The data buffer is passed on as given; this method makes no copy of it.
            return new SubRecord(beginTimestamp, endTimestamp, data);
        }
    }
}
