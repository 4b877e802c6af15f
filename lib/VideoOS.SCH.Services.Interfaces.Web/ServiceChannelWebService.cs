using System;
using VideoOS.SCH.Base;
using VideoOS.SCH.Services.Business.Components;
using VideoOS.SCH.Services.Business.Definitions.Custom;
using VideoOS.SCH.Services.Business.Definitions.Custom.Contracts.v1;

namespace VideoOS.SCH.Services.Interfaces.Web
{
    /// <summary>
    /// Common frame of a version 1 WCF operation: set up the service context, check that the client
    /// may use the feature, run the business logic, report the collected errors and remove the context.
    /// </summary>
    public abstract class ServiceChannelWebService : ServiceChannelServiceV1
    {
        protected OperationStatus Execute(Application.ServiceFeature feature, Func<bool> operation)
        {
            bool contextInitiated;
            OperationStatus status = InitiateServiceContext(feature.ToString(), feature, out contextInitiated);
            if (!contextInitiated)
            {
                return status;
            }
            try
            {
                if (!Authoriser.IsAuthorised(ServiceContext.Current.ClientIsAnonymous, ServiceContext.Current.ClientUserID, feature.ToString()))
                {
                    ServiceContext.Current.AddErrAndLog((int)SecurityError.ClientNotAuthorised, "Client is not authorised to use " + feature + ".", LogType.Error);
                    return CreateContractStatus(ServiceContext.Current.Errors, OperationStatusEnum.Failed);
                }
                bool success = operation();
                return CreateContractStatus(ServiceContext.Current.Errors, success ? OperationStatusEnum.Completed : OperationStatusEnum.Failed);
            }
            catch (Exception ex)
            {
                AddErrAndLogBusinessException(ex, feature.ToString());
                return CreateContractStatus(ServiceContext.Current.Errors, OperationStatusEnum.Failed);
            }
            finally
            {
                ServiceContext.Delete();
            }
        }

        /// <summary>
        /// The session ID of a request as a Guid; a text that is no Guid is recorded as error -204001.
        /// </summary>
        protected static bool TryGetSessionID(string sessionID, out Guid id)
        {
            if (GuidUtil.GuidTryParse(sessionID, out id))
            {
                return true;
            }
            ServiceContext.Current.AddErrAndLog((int)DataTransformationError.SessionIDCannotBeConvertedToGuid,
                                                "Incoming string ('" + sessionID + "') cannot be converted to a guid.", LogType.Error);
            return false;
        }

        protected static bool NoErrors
        {
            get { return ServiceContext.Current.Errors.Count == 0; }
        }
    }
}
