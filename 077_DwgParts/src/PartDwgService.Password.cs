namespace DwgParts
{
    public static partial class PartDwgService
    {
        /// <summary>
        ///     Password prompt of a protected drawing opened by the parts service. The service has no user
        ///     interface and knows no password: the request stays unhandled, so the drawing is not decrypted.
        /// </summary>
        private static void hostApp_PasswordRequest(Srv m, Srv.PasswordRequestArgs e)
        {
            e.Handled = false;
        }
    }
}
