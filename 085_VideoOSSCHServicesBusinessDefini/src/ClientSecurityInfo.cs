/*
 * Describes the caller of a request: user name, domain, whether it is anonymous, and how it was
 * authenticated.
 */
namespace VideoOS.SCH.Services.Business.Definitions.Custom
{
  public enum ClientAuthenticationType { None = 0, Windows = 1, IdentityToken = 2, UserNamePassword = 3, Certificate = 4, Internal = 5 };

  public class ClientSecurityInfo
  {
      public string UserName { get; set; }
      public string UserDomain { get; set; }
      public bool IsAnonymous { get; set; }
      public ClientAuthenticationType AuthenticationType { get; set; }

      /// <summary>
      /// Starts as anonymous with no authentication type. IsAnonymous isn't tied to the other
      /// properties, so setting a user name leaves it true.
      /// </summary>
      public ClientSecurityInfo()
      {
         UserName = null;
         UserDomain = null;
         IsAnonymous = true;
         AuthenticationType = ClientAuthenticationType.None;
      }      
   }
}
