/*
 * Public fields for a service registration: type and instance Guids, its uris, name, description
 * and custom data, none of which the constructor sets.
 */
using System;

namespace VideoOS.SCH.Services.Business.Definitions.Custom
{
   public class ServiceRegistrationData
   {
      public Guid RegistrationType;
      public Guid RegistrationInstance;
      public string[] uris;
      public string RegistrationName;
      public string RegistrationDescription;
      public string CustomData;

      public ServiceRegistrationData() { }
   }
}
