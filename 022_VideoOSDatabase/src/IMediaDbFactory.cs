using System;
using System.Collections.Generic;
using VideoOS.Platform.Primitives;

namespace VideoOS.Database
{
    /// <summary>
    /// A factory for creation of database access primitives.
    /// </summary>
    public interface IMediaDbFactory
    {
        /// <summary>
        /// Creates a new multiproxy object.
        /// </summary>
        IMultiProxy CreateMultiproxy();

        /// <summary>
        /// Creates a multiclient object for the given multiproxy.
        /// </summary>
        /// <param name="multiproxy">The multiproxy the client works with.</param>
        IMultiClient CreateMulticlient(IMultiProxy multiproxy);

        /// <summary>
        /// Creates a new table distribution object.
        /// </summary>
        ITableDistribution CreateTableDistribution();

        /// <summary>
        /// A local server can be created.
        /// </summary>
        IServer CreateServer();

        /// <summary>
        /// A local client can be created.
        /// </summary>
        IClient CreateClient();

        /// <summary>
        /// Specific direct connection attributes can be created.
        /// </summary>
        /// <param name="server">The server to connect to directly.</param>
        IConnectionAttributes CreateConnectionAttributesDirect(IServer server);

        /// <summary>
        /// Specific socket connection attributes can be created.
        /// </summary>
        /// <param name="host">The host to connect to.</param>
        /// <param name="port">The port to connect to.</param>
        /// <param name="useSsl">Whether SSL is used.</param>
        IConnectionAttributes CreateConnectionAttributesSocketAnonymous(string host, int port, bool useSsl);

        /// <summary>
        /// Specific socket connection attributes can be created.
        /// </summary>
        /// <param name="host">The host to connect to.</param>
        /// <param name="port">The port to connect to.</param>
        /// <param name="token">The authentication token.</param>
        /// <param name="useSsl">Whether SSL is used.</param>
        IConnectionAttributes CreateConnectionAttributesSocketToken(string host, int port, string token, bool useSsl);

        /// <summary>
        /// A single record built from the given subrecords.
        /// </summary>
        /// <param name="subRecords">The subrecords of the record.</param>
        IRecord CreateRecord(List<SubRecord> subRecords);

        /// <summary>
        /// A single record covering the given time interval.
        /// </summary>
        /// <param name="beginTimestamp">The start of the record.</param>
        /// <param name="endTimestamp">The end of the record.</param>
        IRecord CreateRecord(DateTime beginTimestamp, DateTime endTimestamp);

        /// <summary>
        /// A single subrecord.
        /// </summary>
        /// <param name="beginTimestamp">The start of the subrecord.</param>
        /// <param name="endTimestamp">The end of the subrecord.</param>
        /// <param name="data">The data of the subrecord.</param>
        SubRecord CreateSubRecord(DateTime beginTimestamp, DateTime endTimestamp, ReadOnlySharedBuffer data);
    }
}
