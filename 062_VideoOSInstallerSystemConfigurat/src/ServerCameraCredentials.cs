/*
 * Holds user name and password pairs and converts an array of them to a CameraCredentials XML
 * string and back. GetAsXml writes one CameraCredential element per pair with userName and
 * password attributes. GetFromXml reads the same attributes, so a round trip keeps both order and
 * values.
 */
using System.Collections.Generic;
using System.Xml;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// One user name and password the hardware scan tries on the cameras.
    /// </summary>
    public class ServerCameraCredential
    {
        public ServerCameraCredential(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; }

        public string Password { get; }
    }

    /// <summary>
    /// The camera credentials as the XML handed between the pages (encrypted by the caller).
    /// </summary>
    public static class ServerCameraCredentials
    {
        public static string GetAsXml(ServerCameraCredential[] credentials)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml("<CameraCredentials></CameraCredentials>");
            foreach (var credential in credentials)
            {
                var node = xmlDoc.CreateElement("CameraCredential");
                // SetAttribute escapes characters such as & or quotes when written out, so any
                // user name or password text survives the round trip.
                node.SetAttribute("userName", credential.UserName);
                node.SetAttribute("password", credential.Password);
                xmlDoc.DocumentElement.AppendChild(node);
            }
            return xmlDoc.OuterXml;
        }

        public static List<ServerCameraCredential> GetFromXml(string credentialsXml)
        {
            var result = new List<ServerCameraCredential>();
            // Null or empty input gives an empty list rather than a parse error; malformed XML
            // still throws from LoadXml.
            if (!string.IsNullOrEmpty(credentialsXml))
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(credentialsXml);
                foreach (XmlElement node in xmlDoc.DocumentElement.SelectNodes("CameraCredential"))
                {
                    // GetAttribute returns an empty string for a missing attribute, so an element
                    // without a password yields an empty password.
                    result.Add(new ServerCameraCredential(node.GetAttribute("userName"), node.GetAttribute("password")));
                }
            }
            return result;
        }
    }
}
