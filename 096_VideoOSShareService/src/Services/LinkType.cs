/*
 * Names link kinds; the controller uses Public's name as its key.
 */
namespace VideoOS.ShareService.Services
{
    public enum LinkType
    {
        Public,
        Internal
    }
}
