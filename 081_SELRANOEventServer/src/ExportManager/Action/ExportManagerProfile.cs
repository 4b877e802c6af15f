using System;
using System.Collections.Generic;
using System.Text;
using VideoOS.Platform;
namespace SELRANO.EventServer.ExportManager.Action
{
    /// <summary>
    ///  This class is the item in the list of export profiles
    /// </summary>
    [System.SerializableAttribute()]
    public class ExportManagerProfile
    {
        Guid _Id;
        bool _Encrypt;
        string _Name = String.Empty;
        /// <summary>
        /// Defaults apply to the empty constructor only. The full constructor overwrites every
        /// field.
        /// </summary>
        long _StartBeforeEvent = 5;
        long _EndAfterEvent = 5;
        string _Password = String.Empty;
        /// <summary>
        /// Guid.Empty means no end event was chosen, the same value DeserializeList uses when the
        /// attribute is absent.
        /// </summary>
        Guid _EndEventId = Guid.Empty;
        Guid _ExportManagerServiceId = Guid.Empty;
        /// <summary>
        /// Empty constructor
        /// </summary>
        public ExportManagerProfile()
        {
        }
        /// <summary>
        /// Constructs an exportProfile
        /// </summary>
        /// <param name="id">exportprofile id</param>
        /// <param name="name">Description of the export profile i.e. its name</param>
        /// <param name="exportManagerId">id of the export manager service</param>
        /// <param name="start">time from when to start exporting</param>
        /// <param name="end">time until when the end to export </param>
        /// <param name="endEventItem">id of an event that marks the end</param>
        public ExportManagerProfile(Guid id, string name, Guid exportManagerId, long start, long end, Guid endEventItem, bool encrypt, string password)
        {
            // Values are taken as given. No range check on start or end, and a null name or
            // password is kept.
            _Name = name;
            _Id = id;
            _ExportManagerServiceId = exportManagerId;
            _StartBeforeEvent = start;
            _EndAfterEvent = end;
            _EndEventId = endEventItem;
            _Encrypt = encrypt;
            _Password = password;
        }
        /// <summary>
        /// The time before the event triggering the profile from which the export shold start
        /// </summary>
        public long StartBeforeEvent //Start N seconds before event
        {
            get { return _StartBeforeEvent; }
            set { _StartBeforeEvent = value; }
        }
        /// <summary>
        /// Returns the time in seconds after the event that we shold stop exporting
        /// </summary>
        public long EndAfterEvent //End N seconds after event
        {
            get { return _EndAfterEvent; }
            set { _EndAfterEvent = value; }
        }

        /// <summary>
        /// Id of the server that exports media
        /// </summary>
        public Guid ExportManagerServiceId
        {
            get { return _ExportManagerServiceId; }
            set { _ExportManagerServiceId = value; }
        }

        /// <summary>
        /// The profiles identifier
        /// </summary>
        public Guid Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        /// <summary>
        /// Name of the profile. Helps in chossing profiles at runtime
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Is the export file to be encrypted
        /// </summary>
        public bool Encrypt
        {
            get { return _Encrypt; }
            set { _Encrypt = value; }
        }
        /// <summary>
        /// Encryption password
        /// </summary>
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        /// <summary>
        /// The ID of an event indication the end of the export
        /// </summary>
        public Guid EndEventId
        {
            get { return _EndEventId; }
            set { _EndEventId = value; }
        }
        /// <summary>
        /// Serializes the list of export profiles
        /// </summary>
        /// <param name="exportManagerProfiles">A list of export profiles</param>
        /// <returns>A string holding the serialized list of profiles</returns>
        static internal string SerializeList(List<ExportManagerProfile> exportManagerProfiles)
        {
            string configurationString = string.Empty;

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            System.Xml.XmlElement el;
            System.Xml.XmlElement item;
            el = doc.CreateElement("ExportProfileList");
            foreach (ExportManagerProfile profile in exportManagerProfiles)
            {
                item = doc.CreateElement("ExportProfile");
                item.SetAttribute("id", profile.Id.ToString());
                item.SetAttribute("name", profile.Name);
                item.SetAttribute("serviceId", profile.ExportManagerServiceId.ToString());
                // Numbers and booleans use ToString, so "encrypt" is "True" or "False", which
                // bool.Parse reads back.
                item.SetAttribute("start", profile.StartBeforeEvent.ToString());
                item.SetAttribute("end", profile.EndAfterEvent.ToString());
                item.SetAttribute("endEventId", profile.EndEventId.ToString());
                item.SetAttribute("encrypt", profile.Encrypt.ToString());
                // The password is written as plain attribute text inside the encoded document.
                item.SetAttribute("password", profile.Password);
                el.AppendChild(item);
            }
            doc.AppendChild(el);
            // The XML is turned into UTF-8 bytes and then Base64, giving one text value. An empty
            // list still yields an encoded empty ExportProfileList root.
            configurationString = System.Convert.ToBase64String(new System.Text.UTF8Encoding().GetBytes(doc.OuterXml));
            return configurationString;
        }

        /// <summary>
        /// Deserializes a string into a list of ExportManagerProfiles
        /// </summary>
        /// <param name="exportProfileList">The serialized profile list</param>
        /// <returns>A list of export profiles</returns>
        static internal List<ExportManagerProfile> DeserializeList(string exportProfileList)
        {
            List<ExportManagerProfile> ret = new List<ExportManagerProfile>();
            // Any failure (bad Base64, bad XML, missing root, missing id, name, serviceId, start
            // or end, bad number) is swallowed. Profiles read before the failure are kept and the
            // rest are dropped.
            try
            {
                byte[] bytes = System.Convert.FromBase64String(exportProfileList);
                string str = new System.Text.UTF8Encoding().GetString(bytes);
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(str);
                // A missing ExportProfileList root makes SelectSingleNode return null, which
                // throws and gives an empty result.
                foreach (System.Xml.XmlNode profile in doc.SelectSingleNode("ExportProfileList").SelectNodes("ExportProfile"))
                {
                    Guid id = Guid.Parse(profile.Attributes["id"].InnerText);
                    string name = profile.Attributes["name"].InnerText;
                    Guid serviceId = Guid.Parse(profile.Attributes["serviceId"].InnerText);
                    long start = Int64.Parse(profile.Attributes["start"].InnerText);
                    long end = Int64.Parse(profile.Attributes["end"].InnerText);
                    Guid endEventId = Guid.Empty;
                    // endEventId, encrypt and password are optional, so lists stored without them
                    // still load with defaults.
                    if (profile.Attributes["endEventId"] != null)
                        endEventId = Guid.Parse(profile.Attributes["endEventId"].InnerText);
                    bool encrypt = false;
                    if (profile.Attributes["encrypt"] != null)
                        encrypt = bool.Parse(profile.Attributes["encrypt"].InnerText);
                    string password = string.Empty;
                    if (profile.Attributes["password"] != null)
                        password = profile.Attributes["password"].InnerText;
                    ret.Add(new ExportManagerProfile(id, name, serviceId, start, end, endEventId, encrypt, password));
                }
            }
            catch (Exception)
            { }
            // Never null. Null or bad input yields an empty or partial list.
            return ret;
        }
    }
}
