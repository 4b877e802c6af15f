namespace VideoOS.IXVOTEC.Services
{
    using VideoOS.IXVOTEC.Services.Business.Definitions.Custom;

    /// <summary>
    /// This class is used for handling any errors a service or service channel generare during communication.
    /// </summary>
    public class ErrorUtil
    {
        /// <summary>
        /// This function takes an error number and returns its name if the error is defined; otherwise it returns an empty string.
        /// </summary>
        public static string GetErrorName(int errorNumber)
        {
            // The search order matters: a number defined in more than one enum gets the name from
            // the first enum checked, starting with GeneralError.
            System.Enum errorEnum = null;

            if (System.Enum.IsDefined(typeof(GeneralError), errorNumber))
            {
                errorEnum = (GeneralError)errorNumber;
            }
            else if (System.Enum.IsDefined(typeof(SessionError), errorNumber))
            {
                errorEnum = (SessionError)errorNumber;
            }
            else if (System.Enum.IsDefined(typeof(SecurityError), errorNumber))
            {
                errorEnum = (SecurityError)errorNumber;
            }
            else if (System.Enum.IsDefined(typeof(MessageWatchError), errorNumber))
            {
                errorEnum = (MessageWatchError)errorNumber;
            }
            else if (System.Enum.IsDefined(typeof(MessageError), errorNumber))
            {
                errorEnum = (MessageError)errorNumber;
            }
            else if (System.Enum.IsDefined(typeof(AppDataError), errorNumber))
            {
                errorEnum = (AppDataError)errorNumber;
            }
            else if (System.Enum.IsDefined(typeof(DataTransformationError), errorNumber))
            {
                errorEnum = (DataTransformationError)errorNumber;
            }
            else if (System.Enum.IsDefined(typeof(ServiceRegistrationError), errorNumber))
            {
                errorEnum = (ServiceRegistrationError)errorNumber;
            }

            if (errorEnum == null)
            {
                return System.String.Empty;
            }
            else
            {
                // Yields "TypeName.MemberName", for example "SessionError.X" for a SessionError
                // member named X.
                return errorEnum.GetType().Name + "." + errorEnum.ToString();
            }
        }

        /// <summary>
        /// This function converts error information to string format.
        /// </summary>
        /// <param name="errorNumber">A error number to be translated to test.</param>
        /// <param name="errorDescription">Additional information about the error already written</param>
        public static string GetErrorDescription(int errorNumber, string errorDescription)
        {
            string errorName = GetErrorName(errorNumber);

            // An unknown number leaves the description unchanged, with no prefix, so a null
            // description stays null.
            if (System.String.IsNullOrEmpty(errorName))
            {
                return errorDescription;
            }
            else
            {
                // For example, a name "GeneralError.X" with description "text" gives
                // "[GeneralError.X]: text".
                return "[" + errorName + "]: " + errorDescription;
            }
        }
    }
}
