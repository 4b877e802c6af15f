/*
 * Executes the rule action that posts an event to the configured webhook endpoints. ExecuteAction
 * checks the action id and the endpoint list, then starts one asynchronous send per endpoint
 * without awaiting it. Each send reads the endpoint item's properties, builds a JSON body for its
 * API version and signs that body with the endpoint's token. It then creates the POST request and
 * sends it, logging any failure instead of rethrowing it. GetActionDefinitions describes the
 * action to rules and limits its targets to items of the webhook plugin kind.
 */
using VideoOS.Platform;
using VideoOS.Platform.Data;
using VideoOS.Platform.RuleAction;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using VideoOS.Plugins.WebHooks.Background.WebhookBody;
using VideoOS.Plugins.WebHooks.Common;
using Strings = VideoOS.Plugins.WebHooks.Localization.Resources.Strings;

namespace VideoOS.Plugins.WebHooks.Background
{
    internal sealed class WebHooksPluginActionManager : ActionManager
    {
        private const string LogHeader = "WebhooksPlugin:ExecuteAction";

        private readonly IItemProvider _itemProvider;
        private readonly IRequestSender _requestSender;
        private readonly ILog _logger;
        private readonly IWebhookBodyProviderFactory _bodyProviderFactory;
        private readonly ISignatureProvider _encryption;
        private readonly IRequestCreator _requestCreator;


        public WebHooksPluginActionManager(
            IItemProvider itemProvider,
            IWebhookBodyProviderFactory bodyProviderFactory,
            IRequestCreator requestCreator,
            ISignatureProvider encryption,
            IRequestSender requestSender,
            ILog logger)
        {
            _itemProvider = itemProvider;
            _requestSender = requestSender;
            _logger = logger;
            _requestCreator = requestCreator;
            _encryption = encryption;
            _bodyProviderFactory = bodyProviderFactory;
        }

        /// <summary>
        /// Returns once each endpoint's send has reached its first await, so it never waits for
        /// HTTP responses.
        /// </summary>
        public override void ExecuteAction(Guid actionId, Collection<FQID> actionItems, BaseEvent sourceEvent)
        {
            // A default Guid counts as a caller error: it is logged and thrown, while other
            // unknown ids are ignored.
            if (actionId == default)
            {
                _logger.LogError(LogHeader, "Webhook action triggered with no actionId.");
                throw new ArgumentNullException(nameof(actionId));
            }

            // Ids that belong to other actions return without doing anything.
            if (actionId != Constants.WebhookActionId) return;

            if (actionItems == default)
            {
                _logger.LogError(LogHeader, "Webhook action triggered with no endPoints.");
                throw new ArgumentNullException(nameof(actionItems));
            }

            // An empty collection starts no sends. Each task is discarded, so failures show up
            // only in the log written by TriggerEndpointAsync.
            foreach (var endpoint in actionItems)
            {
                _ = TriggerEndpointAsync(endpoint, sourceEvent);
            }
        }

        /// <summary>
        /// The only item kind listed is WebHooksPluginKind, the kind of the endpoint items that
        /// TriggerEndpointAsync resolves.
        /// </summary>
        public override Collection<ActionDefinition> GetActionDefinitions()
        {
            return new Collection<ActionDefinition> {
                new ActionDefinition
                {
                    Id = Constants.WebhookActionId,
                    Name = Strings.EVS_WebhookActionName,
                    SelectionText = Strings.EVS_WebhookActionSelectionText,
                    DescriptionText = Strings.EVS_WebhookActionDescriptionText,
                    ActionItemKind = new ActionElement
                    {
                        DefaultText = Strings.EVS_WebhookActionDefaultText,
                        ItemKinds = new Collection<Guid>()
                        {
                            Constants.WebHooksPluginKind
                        }
                    }
                }
            };
        }

        private async Task TriggerEndpointAsync(FQID endpoint, BaseEvent sourceEvent)
        {
            
            HttpResponseMessage response = default;
            // Built before the try, so every catch block can log properties.Name. Missing
            // properties arrive as empty strings, not errors.
            var properties = new WebhookItemProperties(_itemProvider.GetItem(endpoint), _logger);

            try
            {
                // The factory returns the serialized body string. A version without an
                // implementation throws UnsupportedApiVersionException; for example "v2.0" fails
                // while only "v1.0" exists.
                var body = _bodyProviderFactory.GetWebhookBodyProvider(properties.ApiVersion, sourceEvent);
                // The signature is computed over exactly the string placed in the content, using
                // the endpoint's stored token.
                var signature = _encryption.GetSignature(body, properties.Token);

                // Both using blocks dispose the content and the request once SendAsync completes,
                // which includes every retry made by the handler.
                using (var content = new StringContent(body, Encoding.UTF8, "application/json"))
                using (var request = _requestCreator.CreateRequest(content, signature, properties))
                {
                    // Retries and delays happen inside the shared client's handler, so this await
                    // can last through several attempts.
                    response = await _requestSender.SendAsync(request);
                }
            }
            catch (UnsupportedApiVersionException ex)
            {
                _logger.LogError(LogHeader, $"[Endpoint: {properties.Name}] [EventId: {sourceEvent?.EventHeader?.ID}] Webhook failed. Unsupported API body version: {ex.Message}");
            }
            catch (UnsupportedProtocolException ex)
            {
                _logger.LogError(LogHeader, $"[Endpoint: {properties.Name}] [EventId: {sourceEvent?.EventHeader?.ID}] Webhook failed. Unsupported protocol: {ex.Message}");
            }
            catch (HttpRequestException ex)
            {
                _logger.LogError(LogHeader, $"[Endpoint: {properties.Name}] [EventId: {sourceEvent?.EventHeader?.ID}] Webhook failed. HTTP request error: {ex}");
            }
            catch (Exception ex)
            {
                // The general catch comes last and logs any other failure, so no exception raised
                // inside the try leaves the task.
                _logger.LogError(LogHeader, $"[Endpoint: {properties.Name}] [EventId: {sourceEvent?.EventHeader?.ID}] Webhook failed. Exception: {ex}");
            }

            // Reached when a response arrived with a non-success status, such as a 400 that
            // stopped retries or a 500 still failing on the last attempt.
            if(response != default && !response.IsSuccessStatusCode)
            {
                _logger.LogError(LogHeader, $"[Endpoint: {properties.Name}] [EventId: {sourceEvent?.EventHeader?.ID}] Webhook failed. HTTP request not successful: {response.StatusCode} {response.ReasonPhrase}");
            }
        }
    }
}
