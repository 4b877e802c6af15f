// Stand-in for the management server's shared client library: Identity, a Windows user or group picked for a role
// (part 062 adds it to a role by its SID).
namespace VideoOS.Management.Common
{
    public class Identity
    {
        public string Name { get; set; }

        public string Sid { get; set; }
    }
}
