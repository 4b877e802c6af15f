/*
 * Declares an empty public class with no members or behaviour.
 */
namespace VideoOS.IXVOTEC.Services.Agents
{
    public class AuthorisationService
    {
    }
}
