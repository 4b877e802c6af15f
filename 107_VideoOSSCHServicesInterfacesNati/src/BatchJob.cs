/*
 * Exposes batch maintenance jobs and their timing settings to callers as operation statuses rather
 * than exceptions. The constructor sets up the service context. Each cleanup method runs one
 * business workflow step and turns its true or false result into a Successful or Failed status
 * that carries the context's error list, then deletes the context in its finally block.
 * GetBatchJobDefinitions reads the job intervals from the business component instead of the
 * workflow and hands them back through out parameters. Any exception is logged, recorded, and
 * reported as a Failed status rather than rethrown.
 */
using System;
using VideoOS.SCH.Services.Business.Definitions.Custom.Contracts;
using CustomContract = VideoOS.SCH.Services.Business.Definitions.Custom.Contracts;
using BatchJobWF = VideoOS.SCH.Services.Business.Workflows.BatchJob;

namespace VideoOS.SCH.Services.Interfaces.Native
{
    /// <summary>
    /// Each public method catches Exception and reports it as a status, so callers decide on
    /// success by checking the returned OperationStatus.
    /// </summary>
    public class BatchJob : ServiceChannelServiceNative
    {
        /// <summary>
        /// Public BatchJob constructor
        /// </summary>
        public BatchJob()
        {
            // Sets up the context that every method reads errors from and then deletes.
            InitiateServiceContext();
        }

        /// <summary>
        /// Since this is a Sealed override, it needs to explicitly call the base method
        /// </summary>
        protected sealed override OperationStatus InitiateServiceContext()
        {
            return base.InitiateServiceContext();
        }

        /// <summary>
        /// The SessionCleanup function calls the SessionCleanup Workflow
        /// </summary>
        public OperationStatus SessionCleanup()
        {
            try
            {
                // Invoke business workflow
                BatchJobWF workflow = new BatchJobWF();
                // The workflow answers with a boolean, and false is reported as Failed together
                // with whatever errors the context holds at that point.
                var success = (workflow.SessionCleanup());
                // If success equals false, return errors along with the status "Failed"
                if (success == false)
                {
                    return CreateContractStatus(ServiceContext.Current.Errors, CustomContract.OperationStatusEnum.Failed);
                }
                // The current error list is passed even on success, so the caller still receives
                // any errors recorded during the call.
                return CreateContractStatus(ServiceContext.Current.Errors, CustomContract.OperationStatusEnum.Successful);
            }
            catch (Exception ex)
            {
                // Called before the status is built so that anything it records is part of the
                // returned errors.
                AddErrAndLogBusinessException(ex);
                return CreateContractStatus(ServiceContext.Current.Errors, CustomContract.OperationStatusEnum.Failed);
            }
            finally
            {
                // Runs after the return expression has been evaluated, so the errors are already
                // in the status before the context is removed.
                ServiceContext.Delete();
            }
        }

        /// <summary>
        /// Follows the same steps as SessionCleanup but runs the workflow's MessageCleanup step.
        /// </summary>
        public OperationStatus MessageCleanup()
        {
            try
            {
                // Invoke business workflow
                BatchJobWF workflow = new BatchJobWF();
                var success = (workflow.MessageCleanup());

                // If success equals false, return errors along with the status "Failed"
                if (success == false)
                {
                    return CreateContractStatus(ServiceContext.Current.Errors, CustomContract.OperationStatusEnum.Failed);
                }
                // Otherwise return a status of "Successful"
                return CreateContractStatus(ServiceContext.Current.Errors, CustomContract.OperationStatusEnum.Successful);
            }
            catch (Exception ex) 
            {
                AddErrAndLogBusinessException(ex);
                return CreateContractStatus(ServiceContext.Current.Errors, CustomContract.OperationStatusEnum.Failed);
            }
            finally
            {
                ServiceContext.Delete();
            }
        }

        /// <summary>
        /// Runs the workflow's SessionMsgIndicatorUpdate step with the same status and context
        /// handling as the other jobs.
        /// </summary>
        public OperationStatus UpdateSessionMsgIndicator()
        {
            try
            {
                // Invoke business workflow
                BatchJobWF workflow = new BatchJobWF();
                var success = (workflow.SessionMsgIndicatorUpdate());

                // If success equals false, return errors along with the status "Failed"
                if (success == false)
                {
                    return CreateContractStatus(ServiceContext.Current.Errors, CustomContract.OperationStatusEnum.Failed);
                }
                // Otherwise return a status of "Successful"
                return CreateContractStatus(ServiceContext.Current.Errors, CustomContract.OperationStatusEnum.Successful);
            }
            catch (Exception ex)
            {
                AddErrAndLogBusinessException(ex);
                return CreateContractStatus(ServiceContext.Current.Errors, CustomContract.OperationStatusEnum.Failed);
            }
            finally
            {
                ServiceContext.Delete();
            }
        }

        /// <summary>
        /// Returns Failed only when an exception is thrown; otherwise the five values come straight
        /// from the business component's definitions object. By their names, the update interval is
        /// in milliseconds and the rest are in seconds.
        /// </summary>
        public OperationStatus GetBatchJobDefinitions(out int deleteExpiredSessionsJobIntervalSecs,
                                    out int deleteNonSessionMessagesIntervalSecs,
                                    out int serviceRegistrationIntervalSecs,
                                    out int sessionMsgIndicatorUpdateIntervalMs,
                                    out bool sessionMsgIndicatorUsed)
        {
            // Initialize arguments
            deleteExpiredSessionsJobIntervalSecs = deleteNonSessionMessagesIntervalSecs = 
                serviceRegistrationIntervalSecs = sessionMsgIndicatorUpdateIntervalMs = 0;
            // Every out parameter must be assigned on every exit path, so they start at zero and
            // false. If reading the definitions throws, the caller gets these defaults along with
            // a Failed status.
            sessionMsgIndicatorUsed = false;
            try
            {
                // Read the batch job definitions
                var defs = VideoOS.SCH.Services.Business.Components.BatchJob.GetBatchJobDefinitions();
                deleteExpiredSessionsJobIntervalSecs = defs.DeleteExpiredSessionsJobIntervalSecs;
                deleteNonSessionMessagesIntervalSecs = defs.DeleteNonSessionMessagesIntervalSecs;
                serviceRegistrationIntervalSecs = defs.ServiceRegistrationIntervalSecs;
                sessionMsgIndicatorUpdateIntervalMs = defs.SessionMsgIndicatorUpdateIntervalMs;
                sessionMsgIndicatorUsed = defs.SessionMsgIndicatorUsed;

                return CreateContractStatus(ServiceContext.Current.Errors, CustomContract.OperationStatusEnum.Successful);
            }
            catch (Exception ex)
            {
                AddErrAndLogBusinessException(ex);
                return CreateContractStatus(ServiceContext.Current.Errors, CustomContract.OperationStatusEnum.Failed);
            }
            finally
            {
                ServiceContext.Delete();
            }
        }
    }
}
