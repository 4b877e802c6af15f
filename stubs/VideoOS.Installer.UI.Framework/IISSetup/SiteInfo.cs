// Stand-in for the installer framework's VideoOS.Installer.UI.Framework.IISSetup: an IIS web site the management
// server can be installed into.
namespace VideoOS.Installer.UI.Framework.IISSetup
{
    /// <summary>The state of an IIS site, numbered as IIS numbers it.</summary>
    public enum SiteObjectState
    {
        Starting = 0,
        Started = 1,
        Stopping = 2,
        Stopped = 3,
        Unknown = 4
    }

    public class SiteState
    {
        public SiteState(SiteObjectState state)
        {
            State = state;
        }

        public SiteObjectState State { get; }
    }

    public class SiteInfo
    {
        public SiteInfo(string id, string name, string address, int httpPort, int httpsPort, int state)
        {
            Id = id;
            Name = name;
            Address = address;
            HttpPort = httpPort;
            HttpsPort = httpsPort;
            State = new SiteState((SiteObjectState)state);
        }

        public string Id { get; }

        public string Name { get; }

        public string Address { get; }

        public int HttpPort { get; }

        public int HttpsPort { get; }

        public SiteState State { get; }

        public override string ToString() => Name + " (" + Id + ") http:" + HttpPort + " https:" + HttpsPort;
    }
}
