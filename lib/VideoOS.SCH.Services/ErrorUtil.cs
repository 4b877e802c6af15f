using VideoOS.SCH.Services.Business.Definitions.Custom;

namespace VideoOS.SCH.Services
{
    /// <summary>
    /// Names the application error codes (see AppErrorCodes) for error descriptions.
    /// </summary>
    public class ErrorUtil
    {
        private static readonly System.Type[] ErrorEnums =
        {
            typeof(GeneralError), typeof(SessionError), typeof(SecurityError), typeof(MessageWatchError),
            typeof(MessageError), typeof(AppDataError), typeof(DataTransformationError), typeof(ServiceRegistrationError)
        };

        /// <summary>
        /// "EnumName.MemberName" of a defined error number, otherwise an empty string.
        /// </summary>
        public static string GetErrorName(int errorNumber)
        {
            foreach (System.Type errorEnum in ErrorEnums)
            {
                if (System.Enum.IsDefined(errorEnum, errorNumber))
                {
                    return errorEnum.Name + "." + System.Enum.GetName(errorEnum, errorNumber);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// "[EnumName.MemberName]: description" for a defined error number, otherwise the description.
        /// </summary>
        public static string GetErrorDescription(int errorNumber, string errorDescription)
        {
            string errorName = GetErrorName(errorNumber);
            return string.IsNullOrEmpty(errorName) ? errorDescription : "[" + errorName + "]: " + errorDescription;
        }
    }
}
