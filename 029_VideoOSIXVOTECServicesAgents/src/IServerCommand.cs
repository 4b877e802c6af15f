/*
 * A WCF service contract for a server command endpoint: a client can read an integer version and a
 * server version string, call Login with an instance Guid to get back a LoginInfo holding a token
 * string, and pass a token string to GetUserInfo to get a name and sid. WCF routes each call by
 * its Action string, so these strings must match the server's exactly.
 */
using System;
using System.ServiceModel;

namespace VideoOS.IXVOTEC.Services.Agents
{
    [ServiceContract(
        Namespace = "http://videoos.net/2/XProtectCSServerCommand"
    )]
    internal interface IServerCommand
    {
        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetVersion")]
        int GetVersion();

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetServerVersion")]
        string GetServerVersion();

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/Login")]
        LoginInfo Login(Guid instanceId);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetUserInfo")]
        UserInfo GetUserInfo(string token);
    }
}
