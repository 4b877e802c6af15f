/*
 * Carries the outcome of a manager command, built only through Ok or Failed. Each sets Success and
 * fills the fields that do not apply with empty strings; for example, Failed leaves CommandId and
 * Path empty.
 */
namespace SSCM.Interface
{
    internal class SSCMResult : ISSCMResult1_0
    {
        public bool Success { get; private set; }
        public string CommandId { get; private set; }
        public string ErrorDescription { get; private set; }
        public string Path { get; private set; }

        public static SSCMResult Ok(string commandId, string path = "")
        {
            return new SSCMResult { Success = true, CommandId = commandId, ErrorDescription = "", Path = path };
        }

        public static SSCMResult Failed(string error)
        {
            return new SSCMResult { Success = false, CommandId = "", ErrorDescription = error, Path = "" };
        }
    }
}
