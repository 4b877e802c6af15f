/*
 * Passes diagnostic queries about the server, its identities, process, assemblies, configuration
 * and text logger through to the business Diagnostics component. Each method creates a new
 * component instance and returns its result unchanged. Each also deletes, in its finally block,
 * the service context that the constructor set up. Unlike operations that report failure as a
 * status, these methods log the exception and throw a ServiceChannelException that wraps it. That
 * exception carries a message naming the failing method and the context's errors converted into
 * exception errors.
 */
using System;
using System.Collections.Generic;
using VideoOS.SCH.Base;
using VideoOS.SCH.Services.Business.Components;
using VideoOS.SCH.Services.Business.Definitions.Custom.Contracts;

namespace VideoOS.SCH.Services.Interfaces.Native
{
    /// <summary>
    /// Holds no state of its own; each call builds a fresh business component, so only the service
    /// context links the constructor to a method call.
    /// </summary>
    public sealed class Diagnostics : ServiceChannelServiceNative
    {

        public Diagnostics()
        {
            // Creates the context whose errors the catch blocks read and which every method
            // deletes when it finishes.
            InitiateServiceContext();
        }
        public DiagSimpleKVPair[] GetServerInfo(string identityToken)
        {
            string siProductEdition;
            DateTime siUptime = default(DateTime);
            string siOsVersion;
            try
            {
                // The component's GetServerInfo takes five out arguments, two of them discarded;
                // the returned key-value array is what reaches the caller.
                return new VideoOS.SCH.Services.Business.Components.Diagnostics().GetServerInfo(out siUptime, out siProductEdition, out _, out siOsVersion, out _);

            }
            catch (Exception ex)
            {
                
                // Called before the errors are converted so that anything it records is included
                // in the thrown exception.
                AddErrAndLogBusinessException(ex);
                // GetMethodName supplies the method name for the message, and the caught exception
                // becomes the inner exception so its type and stack trace stay available.
                throw new ServiceChannelException("Exception occurred in service method " + GetMethodName(),
                    this.ConvertToExceptionErrors(ServiceContext.Current.Errors), ex);
            }
            finally
            {
                // Runs after the exception object has been built, so the errors are read before
                // the context is deleted; the same deletion happens on a normal return.
                ServiceContext.Delete();
            }            
        }
        public DiagSimpleKVPair[] GetIdentities(string identityToken)
        {
            try
            {
                return new VideoOS.SCH.Services.Business.Components.Diagnostics().GetIdentities();
            }
            catch (Exception ex)
            {
                AddErrAndLogBusinessException(ex);
                throw new ServiceChannelException("Exception occurred in service method " + GetMethodName(),
                    this.ConvertToExceptionErrors(ServiceContext.Current.Errors), ex);
            }
            finally
            {
                ServiceContext.Delete();
            }            
        }
        public DiagServerAppData GetServerAppData(string identityToken)
        {
            try
            {
                return new VideoOS.SCH.Services.Business.Components.Diagnostics().GetServerAppData();
            }
            catch (Exception ex)
            {
                AddErrAndLogBusinessException(ex);
                throw new ServiceChannelException("Exception occurred in service method " + GetMethodName(),
                    this.ConvertToExceptionErrors(ServiceContext.Current.Errors), ex);
            }
            finally
            {
                ServiceContext.Delete();
            }            
        }
        public DiagSessionMsgIndicatorData GetSessionMsgIndicatorData()
        {
            try
            {
                return new VideoOS.SCH.Services.Business.Components.Diagnostics() .GetSessionMsgIndicatorData();
            }
            catch (Exception ex)
            {
                AddErrAndLogBusinessException(ex);
                throw new ServiceChannelException("Exception occurred in service method " + GetMethodName(),
                    this.ConvertToExceptionErrors(ServiceContext.Current.Errors), ex);
            }
            finally
            {
                ServiceContext.Delete();
            }            
        }
        public DiagSimpleKVPair[] GetProcessDetails()
        {
            try
            {
                return new VideoOS.SCH.Services.Business.Components.Diagnostics().GetProcessDetails();                
            }
            catch (Exception ex)
            {
                AddErrAndLogBusinessException(ex);
                throw new ServiceChannelException("Exception occurred in service method " + GetMethodName(),
                    this.ConvertToExceptionErrors(ServiceContext.Current.Errors), ex);
            }
            finally
            {
                ServiceContext.Delete();
            }            
        }
        public DiagAssemblyInfo[] GetAssemblyInfo()
        {
            try
            {
                return new VideoOS.SCH.Services.Business.Components.Diagnostics().GetAssemblyInfo();
            }
            catch (Exception ex)
            {
                AddErrAndLogBusinessException(ex);
                throw new ServiceChannelException("Exception occurred in service method " + GetMethodName(),
                                                  this.ConvertToExceptionErrors(ServiceContext.Current.Errors), ex);
            }
            finally
            {
                ServiceContext.Delete();
            }            
        }
        public DiagSimpleKVPair[] GetConfigSettings()
        {
            try
            {
                return new VideoOS.SCH.Services.Business.Components.Diagnostics().GetConfigSettings();
            }
            catch (Exception ex)
            {
                AddErrAndLogBusinessException(ex);
                throw new ServiceChannelException("Exception occurred in service method " + GetMethodName(),
                    this.ConvertToExceptionErrors(ServiceContext.Current.Errors), ex);
            }
            finally
            {
                ServiceContext.Delete();
            }            
        }
        /// <summary>
        /// The bool and the detail lines come from the component, where false is its own test
        /// result; a failure of the call itself shows up as a thrown exception instead.
        /// </summary>
        public bool TestTextLogger(out List<string> resultDetails)
        {
            try
            {
                return new VideoOS.SCH.Services.Business.Components.Diagnostics().TestTextLogger(out resultDetails);
                
            }
            catch (Exception ex)
            {
                AddErrAndLogBusinessException(ex);
                throw new ServiceChannelException("Exception occurred in service method " + GetMethodName(),
                    this.ConvertToExceptionErrors(ServiceContext.Current.Errors), ex);
            }
            finally
            {
                ServiceContext.Delete();
            }            
        }
    }
}
