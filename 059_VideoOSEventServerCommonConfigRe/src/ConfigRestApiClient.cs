/*
 * Sends HTTP calls to a REST configuration API, one async method per endpoint: read or delete an
 * item under a parent kind, and read or replace a monitor. Each method builds its URL from BaseUrl
 * and a path template, gets a request from CreateHttpRequestMessageAsync, and sends it through the
 * shared _httpClient. The response headers are gathered, and the status code is mapped to either a
 * deserialized result or an ApiException. Only 200 yields a value, and every other status ends in
 * an exception. The request and response are both disposed before the method returns or throws.
 */
using System = global::System;

namespace VideoOS.EventServer.Common.ConfigRestApi.Client
{
    public partial class ConfigRestApiClient : ClientWithBearerToken, IConfigRestApiClient
    {
        /// <param name="idParent">Parent Item ID</param>
        /// <param name="id">The item ID.</param>
        /// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        public async global::System.Threading.Tasks.Task<GetOnemipItemsInAmipKindsResponse> GetOnemipItemsInAmipKindsAsync(global::System.Guid idParent, global::System.Guid id, global::System.Threading.CancellationToken cancellationToken = default)
        {
            // The URL is built in a StringBuilder so that the path placeholders can be swapped in
            // place once the base address and template are joined.
            var urlBuilder_ = new global::System.Text.StringBuilder();
            urlBuilder_.Append(BaseUrl != null ? BaseUrl.TrimEnd('/') : "").Append("/drarivelKinds/{idParent}/drarivelItems/{id}"); 
            // Each id is converted with the invariant culture and then percent-escaped, so the
            // value always forms one path segment. The "{idParent}" placeholder is replaced before
            // "{id}", and both placeholders are distinct whole tokens, so neither replacement
            // touches the other.
            urlBuilder_.Replace("{idParent}", global::System.Uri.EscapeDataString(ConvertToString(idParent, global::System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Replace("{id}", global::System.Uri.EscapeDataString(ConvertToString(id, global::System.Globalization.CultureInfo.InvariantCulture)));

            // The client is held in a local, and every call made by this method goes through this
            // one instance.
            var client_ = _httpClient;
            // The request comes from CreateHttpRequestMessageAsync rather than a plain
            // constructor, so any setup that the helper applies is kept. The using block disposes
            // the request, including any content attached to it, when the method leaves.
            using (var request_ = await CreateHttpRequestMessageAsync(cancellationToken).ConfigureAwait(false))
            {
                request_.Method = new global::System.Net.Http.HttpMethod("GET");
                // Only JSON is accepted, which matches the JSON reader used for both the success
                // and the error bodies below.
                request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));
                
                var url_ = urlBuilder_.ToString();
                // RelativeOrAbsolute accepts either a full URL or, when BaseUrl is null, a bare
                // path that the HttpClient resolves against its own base address.
                request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);
                
                // ResponseHeadersRead returns as soon as the headers arrive and leaves the body
                // unread on the connection. The finally block must therefore dispose the response
                // on every path, or the connection stays held.
                var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                try
                {
                    // Response headers and content headers are kept in separate collections, so
                    // they are merged into one dictionary for the result readers and the
                    // exceptions.
                    var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                    // A content header with the same key as a response header overwrites the
                    // earlier entry, so the content value wins.
                    if (response_.Content != null && response_.Content.Headers != null)
                    {
                        foreach (var item_ in response_.Content.Headers)
                            headers_[item_.Key] = item_.Value;
                    }

                    // The status is compared as a plain int, so codes that have no named enum
                    // member still reach the default branch.
                    var status_ = (int)response_.StatusCode;
                    switch(status_) {                            
                        case 200:
                        {
                            // A 200 body is read as the method's response type. A body that turns
                            // out to be null, such as a literal JSON null, is treated as an error
                            // rather than returned as a null result.
                            var result = await ReadObjectResponseAsync<GetOnemipItemsInAmipKindsResponse>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            return result.Object;
                        }
                        // Each handled error code gets its own error type, so callers can catch
                        // ApiException<Error400> and read the server's error object. If that
                        // object is null, a plain ApiException is thrown instead, carrying the raw
                        // text.
                        case 400:
                        {
                            var result = await ReadObjectResponseAsync<Error400>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            // Throwing here, with result.Text attached, keeps the body that the
                            // server actually sent alongside the parsed object.
                            throw new ApiException<Error400>("BadRequest", status_, result.Text, headers_, result.Object, null);
                        }
                        // A 401 follows the same pattern as the other error codes. The error
                        // object is thrown inside ApiException<Error401>, and nothing in this
                        // method retries the request.
                        case 401:
                        {
                            var result = await ReadObjectResponseAsync<Error401>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            throw new ApiException<Error401>("Unauthorized", status_, result.Text, headers_, result.Object, null);
                        }
                        case 403:
                        {
                            var result = await ReadObjectResponseAsync<Error403>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            throw new ApiException<Error403>("Forbidden", status_, result.Text, headers_, result.Object, null);
                        }
                        case 404:
                        {
                            var result = await ReadObjectResponseAsync<Error404>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            throw new ApiException<Error404>("NotFound", status_, result.Text, headers_, result.Object, null);
                        }
                        // Any code without its own case, such as 204, 500 or a 302 that was not
                        // followed, leaves the switch and is reported by the generic throw below.
                        default:
                            break;
                    }
                    
                    // For an unexpected status, the body is kept as a raw string and is not
                    // parsed, because no type is known for it. It is null when the response has no
                    // content.
                    var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                    // This line is reached for every status outside the five cases above, so it
                    // ends every path that does not return, and the method never returns null.
                    throw new ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null);
                }
                finally
                {
                    // The response is disposed here, on both the return path and the throw paths.
                    // The value returned from the 200 case has already been fully read, so it
                    // stays usable after disposal.
                    if (response_ != null)
                        response_.Dispose();
                }
            }
        }

        /// <param name="idParent">Parent Item ID</param>
        /// <param name="id">The item ID.</param>
        /// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        public async global::System.Threading.Tasks.Task<DeletemipKindsByIdmipItemsResponse> DeletemipKindsByIdmipItemsAsync(global::System.Guid idParent, global::System.Guid id, global::System.Threading.CancellationToken cancellationToken = default)
        {
            var urlBuilder_ = new global::System.Text.StringBuilder();
            // The DELETE targets the same path as the GET above, so the two calls differ only in
            // their HTTP method and in the type they read from the body.
            urlBuilder_.Append(BaseUrl != null ? BaseUrl.TrimEnd('/') : "").Append("/drarivelKinds/{idParent}/drarivelItems/{id}"); 
            urlBuilder_.Replace("{idParent}", global::System.Uri.EscapeDataString(ConvertToString(idParent, global::System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Replace("{id}", global::System.Uri.EscapeDataString(ConvertToString(id, global::System.Globalization.CultureInfo.InvariantCulture)));

            var client_ = _httpClient;
            using (var request_ = await CreateHttpRequestMessageAsync(cancellationToken).ConfigureAwait(false))
            {
                // A DELETE is sent with no body. A successful delete must still answer 200 with a
                // non-null JSON body, because a bodiless 204 falls through to the
                // unexpected-status exception.
                request_.Method = new global::System.Net.Http.HttpMethod("DELETE");
                request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));
                
                var url_ = urlBuilder_.ToString();
                request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);
                
                var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                try
                {
                    var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                    if (response_.Content != null && response_.Content.Headers != null)
                    {
                        foreach (var item_ in response_.Content.Headers)
                            headers_[item_.Key] = item_.Value;
                    }

                    var status_ = (int)response_.StatusCode;
                    switch(status_) {                            
                        case 200:
                        {
                            // The delete result is deserialized just as a GET result is, and it
                            // passes the same non-null check.
                            var result = await ReadObjectResponseAsync<DeletemipKindsByIdmipItemsResponse>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            return result.Object;
                        }
                        case 400:
                        {
                            var result = await ReadObjectResponseAsync<Error400>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            throw new ApiException<Error400>("BadRequest", status_, result.Text, headers_, result.Object, null);
                        }
                        case 401:
                        {
                            var result = await ReadObjectResponseAsync<Error401>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            throw new ApiException<Error401>("Unauthorized", status_, result.Text, headers_, result.Object, null);
                        }
                        case 403:
                        {
                            var result = await ReadObjectResponseAsync<Error403>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            throw new ApiException<Error403>("Forbidden", status_, result.Text, headers_, result.Object, null);
                        }
                        case 404:
                        {
                            var result = await ReadObjectResponseAsync<Error404>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            throw new ApiException<Error404>("NotFound", status_, result.Text, headers_, result.Object, null);
                        }
                        default:
                            break;
                    }
                    
                    // As in the GET, any status other than 200, 400, 401, 403 or 404 is reported
                    // with its raw body text.
                    var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                    throw new ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null);
                }
                finally
                {
                    if (response_ != null)
                        response_.Dispose();
                }
            }
        }

        /// <param name="id">The item ID.</param>
        /// <param name="tasks">An array of tasks. MonitorsTasks are optional and MUST be separated by comma (,).</param>
        /// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        public async global::System.Threading.Tasks.Task<GetmonitorsByIdResponse> GetmonitorsByIdAsync(global::System.Guid id, string tasks = null, global::System.Threading.CancellationToken cancellationToken = default)
        {
            var urlBuilder_ = new global::System.Text.StringBuilder();
            urlBuilder_.Append(BaseUrl != null ? BaseUrl.TrimEnd('/') : "").Append("/monitors/{id}?"); 
            urlBuilder_.Replace("{id}", global::System.Uri.EscapeDataString(ConvertToString(id, global::System.Globalization.CultureInfo.InvariantCulture)));
            // A null tasks value adds no query parameter at all. An empty string still adds
            // "tasks=" with nothing after it.
            if (tasks != null)
            {
                // The whole tasks string is escaped as one value, so its commas are sent as %2C.
                // For example, tasks "a,b" gives "/monitors/{id}?tasks=a%2Cb&".
                urlBuilder_.Append(global::System.Uri.EscapeDataString("tasks") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(tasks, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            // Removing the last character drops either the trailing '&' left by a parameter or the
            // '?' itself when there were none. So "...?tasks=a%2Cb&" becomes "...?tasks=a%2Cb",
            // and a call with no tasks ends at "/monitors/{id}".
            urlBuilder_.Length--;

            var client_ = _httpClient;
            using (var request_ = await CreateHttpRequestMessageAsync(cancellationToken).ConfigureAwait(false))
            {
                request_.Method = new global::System.Net.Http.HttpMethod("GET");
                request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));
                
                // The URL is read from the builder only after the trim, so the stray separator
                // never reaches the request.
                var url_ = urlBuilder_.ToString();
                request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);
                
                var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                try
                {
                    var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                    if (response_.Content != null && response_.Content.Headers != null)
                    {
                        foreach (var item_ in response_.Content.Headers)
                            headers_[item_.Key] = item_.Value;
                    }

                    var status_ = (int)response_.StatusCode;
                    switch(status_) {                            
                        case 200:
                        {
                            // The monitor body is read as GetmonitorsByIdResponse, and a null
                            // result is rejected just as it is in the other methods.
                            var result = await ReadObjectResponseAsync<GetmonitorsByIdResponse>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            return result.Object;
                        }
                        case 400:
                        {
                            var result = await ReadObjectResponseAsync<Error400>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            throw new ApiException<Error400>("BadRequest", status_, result.Text, headers_, result.Object, null);
                        }
                        case 401:
                        {
                            var result = await ReadObjectResponseAsync<Error401>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            throw new ApiException<Error401>("Unauthorized", status_, result.Text, headers_, result.Object, null);
                        }
                        case 403:
                        {
                            var result = await ReadObjectResponseAsync<Error403>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            throw new ApiException<Error403>("Forbidden", status_, result.Text, headers_, result.Object, null);
                        }
                        case 404:
                        {
                            var result = await ReadObjectResponseAsync<Error404>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            throw new ApiException<Error404>("NotFound", status_, result.Text, headers_, result.Object, null);
                        }
                        default:
                            break;
                    }
                    
                    var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                    throw new ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null);
                }
                finally
                {
                    if (response_ != null)
                        response_.Dispose();
                }
            }
        }

        /// <param name="id">The item ID.</param>
        /// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        public async global::System.Threading.Tasks.Task<PutmonitorsByIdResponse> PutmonitorsByIdAsync(global::System.Guid id, Monitors body = null, global::System.Threading.CancellationToken cancellationToken = default)
        {
            var urlBuilder_ = new global::System.Text.StringBuilder();
            // This path has no '?' and no trim, because the PUT takes no query parameters and
            // carries its data in the body.
            urlBuilder_.Append(BaseUrl != null ? BaseUrl.TrimEnd('/') : "").Append("/monitors/{id}"); 
            urlBuilder_.Replace("{id}", global::System.Uri.EscapeDataString(ConvertToString(id, global::System.Globalization.CultureInfo.InvariantCulture)));

            var client_ = _httpClient;
            using (var request_ = await CreateHttpRequestMessageAsync(cancellationToken).ConfigureAwait(false))
            {
                // The body is serialized with Newtonsoft.Json using the shared _settings. A null
                // body, which is allowed by the default, is sent as the JSON text "null" rather
                // than as an empty request.
                var content_ = new global::System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value));
                // StringContent starts out as text/plain, so the content type is set to
                // application/json here. Without this line, the server would receive the JSON with
                // the wrong media type.
                content_.Headers.ContentType = global::System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                // The content is attached before the request is sent, and the using block on the
                // request disposes it along with the request.
                request_.Content = content_;
                request_.Method = new global::System.Net.Http.HttpMethod("PUT");
                request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));
                
                var url_ = urlBuilder_.ToString();
                request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);
                
                // The PUT is sent in the same way as the other calls, so its response must also be
                // disposed in the finally block below.
                var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                try
                {
                    var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                    if (response_.Content != null && response_.Content.Headers != null)
                    {
                        foreach (var item_ in response_.Content.Headers)
                            headers_[item_.Key] = item_.Value;
                    }

                    var status_ = (int)response_.StatusCode;
                    switch(status_) {                            
                        case 200:
                        {
                            // A successful PUT must return a non-null JSON body of type
                            // PutmonitorsByIdResponse. An empty 200 body is treated as an error
                            // here.
                            var result = await ReadObjectResponseAsync<PutmonitorsByIdResponse>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            return result.Object;
                        }
                        case 400:
                        {
                            var result = await ReadObjectResponseAsync<Error400>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            throw new ApiException<Error400>("BadRequest", status_, result.Text, headers_, result.Object, null);
                        }
                        case 401:
                        {
                            var result = await ReadObjectResponseAsync<Error401>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            throw new ApiException<Error401>("Unauthorized", status_, result.Text, headers_, result.Object, null);
                        }
                        case 403:
                        {
                            var result = await ReadObjectResponseAsync<Error403>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            throw new ApiException<Error403>("Forbidden", status_, result.Text, headers_, result.Object, null);
                        }
                        case 404:
                        {
                            var result = await ReadObjectResponseAsync<Error404>(response_, headers_).ConfigureAwait(false);
                            if (result.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, result.Text, headers_, null);
                            }
                            throw new ApiException<Error404>("NotFound", status_, result.Text, headers_, result.Object, null);
                        }
                        default:
                            break;
                    }
                    
                    // A status outside the handled set, including any 2xx code other than 200,
                    // ends here with the raw body attached.
                    var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                    throw new ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null);
                }
                finally
                {
                    // This finally block closes the response, which was opened with
                    // ResponseHeadersRead, whether the method returned the parsed object or threw
                    // for a status code.
                    if (response_ != null)
                        response_.Dispose();
                }
            }
        }
    }
}
