/*
 * Creates one WebSocketMessageRelay per incoming connection: it waits for a token from the token
 * provider, resolves the event server's WebSocket address with that token, and builds the relay
 * with the connection id. Token failures become HTTP errors for the caller.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.Common.WebSockets;

namespace VideoOS.GatewayService.WebSocketProxy
{
    public class WebSocketMessageRelayFactory<TForward, TReverse> :
        IIncomingMessageProcessorFactory<TForward, TReverse>
    {
        private readonly ILogger _logger;
        private readonly IVmsAddressResolver _addressResolver;
        private readonly IVmsTokenProvider _tokenProvider;

        public WebSocketMessageRelayFactory(ILogger logger, IVmsAddressResolver addressResolver, IVmsTokenProvider tokenProvider)
        {
            _logger = logger;
            _addressResolver = addressResolver;
            _tokenProvider = tokenProvider;
        }

        public async Task<IIncomingServerMessageProcessor<TForward, TReverse>> CreateAsync(int connectionId, CancellationToken cancellationToken)
        {
            JwtSecurityToken jsonWebToken = null;
            try
            {
                // Filters run in order: no inner exception means the secret is missing or invalid
                // (500), an HttpRequestException inner means the identity provider was unreachable
                // (503), and any other wrapped failure becomes 401.
                jsonWebToken = await _tokenProvider.GetTokenAsync(true);
            }
            catch (VmsTokenProviderException ex) when (ex.InnerException == null)
            {
                throw new HttpResponseException(HttpStatusCode.InternalServerError, ex.Message);
            }
            catch (VmsTokenProviderException ex) when (ex.InnerException is HttpRequestException)
            {
                throw new HttpResponseException(HttpStatusCode.ServiceUnavailable, "IDP server is not reachable");
            }
            catch (VmsTokenProviderException ex)
            {
                throw new HttpResponseException(HttpStatusCode.Unauthorized, ex.Message);
            }
            var toUri = await _addressResolver.ResolveEventServerWebSocketAddressAsync(jsonWebToken, cancellationToken);

            return new WebSocketMessageRelay<TForward, TReverse>(_logger, toUri, connectionId);
        }
    }
}
