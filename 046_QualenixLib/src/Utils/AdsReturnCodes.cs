namespace QualenixLib.Utils
{
    /// <summary>
    ///     Defines integers converning the value returned after an attempted evaluation
    ///     of an AutoLISP expression.
    /// </summary>
    public static class AdsReturnCodes
    {
        // Indicates that the AutoLISP expression was evaluated with
        // no errors.
        public const int RTNORM = 5100; // function succeeded

        // Indicates that the AutoLISP expression resulted in an
        // error.
        public const int RTERROR = -5001; // general boo boo

        // Indicates that the AutoLISP expression was aborted.
        public const int RTCAN = -5002; // function was cancelled

        // Indicates that an AutoLISP function has rejected the
        // arguments provided.
        public const int RTREJ = -5003; // user rejected args ("nil")

        // Indicates that the AutoLISP function has fails to return
        // a result, usually returning nil.
        public const int RTFAIL = -5004; // legal && reasonable, but failed

        // Indicates that the AutoLISP function has been given
        // keyword input.
        public const int RTKWORD = -5005;

        // Indicates that the AutoLISP function has an error in
        // processing input.
        public const int RTINPUTTRUNCATED = -5008;
    }
}
