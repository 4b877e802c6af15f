/*
 * Builds the JSON error body the gateway returns: an error object holding the numeric HTTP code
 * and a list of details, each with one error text. Create returns a bare object instead when there
 * is no message, and ToString serializes with Newtonsoft.Json.
 */
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;

namespace VideoOS.GatewayService.WebSocketProxy;

public class ErrorResponse
{
    private const string apiGatewayOrigin = "Api Gateway";

    /// <summary>
    /// The two-argument form labels the origin as the gateway itself.
    /// </summary>
    public static object Create(HttpStatusCode httpCode, string errorMessage) => Create(httpCode, apiGatewayOrigin, errorMessage);

    /// <summary>
    /// A null or empty message gives a plain object, which serializes as {}. Otherwise (NotFound,
    /// "Api Gateway", "x") serializes as {"error":{"httpCode":404,"details":[{"errorText":"Api
    /// Gateway error: x"}]}}.
    /// </summary>
    public static object Create(HttpStatusCode httpCode, string origin, string errorMessage) =>
        string.IsNullOrEmpty(errorMessage) ? new object() : new ErrorResponse(httpCode, origin, errorMessage);

    private ErrorResponse(HttpStatusCode httpCode, string origin, string errorMessage) =>
        Error = new ErrorDetails((int)httpCode, new[] { new Detail(origin + " error: " + errorMessage) });

    /// <summary>
    /// The Order values fix the JSON property order, so httpCode always comes before details.
    /// </summary>
    [JsonProperty("error", Order = 1)]
    public ErrorDetails Error { get; set; }


    public override string ToString()
    {
        return JsonConvert.SerializeObject(this);
    }
}

public class Detail
{
    public Detail(string errorText) => ErrorText = errorText;

    [JsonProperty("errorText", Order = 1)]
    public string ErrorText { get; set; }
}

public class ErrorDetails
{
    public ErrorDetails(int httpCode, IEnumerable<Detail> details)
    {
        HttpCode = httpCode;
        Details = details;
    }

    [JsonProperty("httpCode", Order = 1)]
    public int HttpCode { get; set; }

    [JsonProperty("details", Order = 2)]
    public IEnumerable<Detail> Details { get; set; }
}
