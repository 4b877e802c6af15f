// The incident manager's service helpers written from their callers in 048 and 053: the generic
// data-access contract, paging request, global settings manager, user, web API client contract and
// request builder, annotation attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging
{
    /// <summary>
    /// Page request from a client. Filters maps a property name to the filter text, FiltersType the
    /// same name to an EFilterTypes name, Orders the name to an ESortTypes name.
    /// </summary>
    public class DtoPaging
    {
        /// <summary>
        /// The page size; FindRow sets it to int.MaxValue so that every matching row comes back on
        /// one page.
        /// </summary>
        public int CountPerPage { get; set; }
        public int Page { get; set; }
        public int TotalCount { get; set; }
        public int TotalPages { get; set; }
        /// <summary>
        /// Keys are property names; FindRow sends one entry, keyed by
        /// nameof(DtoGlobalSettings.GlobalSettingsIndentificator), whose text is the configuration
        /// row's identifier.
        /// </summary>
        public Dictionary<string, string> Filters { get; set; }
        public Dictionary<string, string> FiltersType { get; set; }
        public Dictionary<string, string> Orders { get; set; }
    }
}

namespace VideoOS.IM.Common.Dto.DtoModels.Interfaces.User
{
    /// <summary>The user on whose behalf settings are written.</summary>
    public interface IDtoCalbeviaUser
    {
        /// <summary>
        /// Save copies UserId and UserName into the row's modified-user fields; the manager also
        /// accepts a null user, and then both fields are written as null.
        /// </summary>
        string UserId { get; }
        string UserName { get; }
    }
}

namespace VideoOS.IM.Common.Dto.DtoModels.DataAccessLayer
{
    using VideoOS.IM.Common.Dto.DtoModels.Interfaces.User;

    /// <summary>
    /// Settable implementation of IDtoCalbeviaUser, for handing a user to
    /// InitializeGlobalSettingsManager.
    /// </summary>
    public class DtoCalbeviaUser : IDtoCalbeviaUser
    {
        public string UserId { get; set; }
        public string UserName { get; set; }
    }
}

namespace VideoOS.IM.Common.Dto.DtoModels.Exceptions
{
    /// <summary>Raised when the global settings can not be read or written.</summary>
    public class DtoGlobalSettingsException : Exception
    {
        /// <summary>
        /// Thrown by Save when the settings list can not be read, or when the create or update
        /// response is null or not successful, with that response's message appended.
        /// </summary>
        public DtoGlobalSettingsException(string message) : base(message) { }
    }
}

namespace VideoOS.IM.Common.Service.Properties
{
    /// <summary>
    /// Members-free marker attributes; AttributeTargets.All lets them be put on any element.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NotNullAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class CanBeNullAttribute : Attribute { }
}

namespace VideoOS.IM.Common.Service.Interfaces
{
    using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;

    /// <summary>Create, read, list, update and delete of one record kind; the synchronous forms wait for the asynchronous ones.</summary>
    public interface IDtoObjectDAL<TDto, TResponse, TListResponse>
    {
        /// <summary>
        /// The global settings manager in this document uses only GetList, Create and Update of
        /// this contract.
        /// </summary>
        TResponse Create(TDto inObject);
        Task<TResponse> CreateAsync(TDto inObject, CancellationToken cancellationToken = default);
        TResponse Delete(long inObjectId);
        Task<TResponse> DeleteAsync(long inObjectId, CancellationToken cancellationToken = default);
        /// <summary>
        /// A HashSet lets each id be given at most once.
        /// </summary>
        Task<TListResponse> DeleteRangeAsync(HashSet<long> inObjectIds, CancellationToken cancellationToken = default);
        TResponse Get(long inId);
        Task<TResponse> GetAsync(long inId, CancellationToken cancellationToken = default);
        /// <summary>
        /// inPaging defaults to null; FindRow always passes a paging with a filter and a page size.
        /// </summary>
        TListResponse GetList(DtoPaging inPaging = null);
        Task<TListResponse> GetListAsync(DtoPaging inPaging = null, CancellationToken cancellationToken = default);
        TResponse Update(TDto inObject);
        Task<TResponse> UpdateAsync(TDto inObject, CancellationToken cancellationToken = default);
    }
}

namespace VideoOS.IM.Common.Service.Common
{
    using VideoOS.IM.Common.GlobalDefinitions.Configuration;

    /// <summary>The settings the manager keeps: the incident's extended information configuration.</summary>
    public class DtoGlobalSettingsManagerOptions
    {
        /// <summary>
        /// Starts as an empty IncidentProperties, so a new options object carries a configuration
        /// without any load.
        /// </summary>
        public IncidentProperties IncidentExtendedPropsConfig { get; set; } = new IncidentProperties();
    }

    public interface IDtoGlobalSettingsManager
    {
        /// <summary>The loaded settings; null when the database could not be read.</summary>
        DtoGlobalSettingsManagerOptions ManagerOptionInstance { get; }

        /// <summary>
        /// Reads the stored configuration again and replaces ManagerOptionInstance with a new
        /// object rather than changing the old one.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Writes the options and, only when the write succeeds, makes them the loaded settings.
        /// </summary>
        void Save(DtoGlobalSettingsManagerOptions options);
    }
}

namespace VideoOS.IM.Common.Service.Dal
{
    using VideoOS.IM.Common.Dto.DtoModels.Exceptions;
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.GlobalSettings;
    using VideoOS.IM.Common.Dto.DtoModels.Interfaces.User;
    using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
    using VideoOS.IM.Common.GlobalDefinitions.Configuration;
    using VideoOS.IM.Common.GlobalDefinitions.Utilities;
    using VideoOS.IM.Common.Service.Common;
    using VideoOS.IM.Common.Service.Interfaces.GlobalSettings;

    /// <summary>
    /// Keeps the extended information configuration, stored as JSON in the global settings row
    /// named <see cref="Constants.IncidentExtendedInformationConfigurationId"/>.
    /// </summary>
    public class DtoGlobalSettingsManager : IDtoGlobalSettingsManager
    {
        private readonly IDtoGlobalSettingsDAL _globalSettingsDal;
        /// <summary>
        /// May be null: ADtoDAL creates a manager without a user when none was initialized.
        /// </summary>
        private readonly IDtoCalbeviaUser _user;

        /// <summary>
        /// The settings are loaded here through Refresh, so the settings service must already
        /// answer GetList; a null service throws ArgumentNullException.
        /// </summary>
        public DtoGlobalSettingsManager(IDtoGlobalSettingsDAL globalSettingsDal, IDtoCalbeviaUser user)
        {
            _globalSettingsDal = globalSettingsDal ?? throw new ArgumentNullException(nameof(globalSettingsDal));
            _user = user;
            Refresh();
        }

        public DtoGlobalSettingsManagerOptions ManagerOptionInstance { get; private set; }

        public void Refresh()
        {
            // readable is false when the list call fails; a readable list without the row means
            // nothing has been stored yet.
            var row = FindRow(out bool readable);
            if (!readable)
            {
                // Null, rather than an empty configuration, marks a failed read, so callers can
                // tell it from settings that were never stored.
                ManagerOptionInstance = null;
                return;
            }

            // With no row, a null ValueJSon (read as "{}") or JSON that deserializes to null, the
            // configuration is empty: Properties is an empty list and every named member stays
            // null.
            var config = row == null ? new IncidentProperties() : JsonConvert.DeserializeObject<IncidentProperties>(row.ValueJSon ?? "{}") ?? new IncidentProperties();
            // Has to follow deserialization: the JSON fills only the Properties list, and this
            // step copies each entry into its named member such as Prop_Long1.
            config.ReplacePropsWithObjectsFromList();
            ManagerOptionInstance = new DtoGlobalSettingsManagerOptions { IncidentExtendedPropsConfig = config };
        }

        public void Save(DtoGlobalSettingsManagerOptions options)
        {
            // A null options is ignored: nothing is written and the loaded settings stay as they
            // were.
            if (options == null)
            {
                return;
            }

            // The row is looked up again instead of reusing the last Refresh, so create or update
            // is chosen from the current database state.
            var row = FindRow(out bool readable);
            if (!readable)
            {
                throw new DtoGlobalSettingsException("The global settings could not be read.");
            }

            // Only the IncidentProperties is stored, not the options wrapper around it.
            var json = JsonConvert.SerializeObject(options.IncidentExtendedPropsConfig);
            // Example: with no configuration row the first Save creates one under the fixed
            // identifier; a later Save finds it and updates it by Id, keeping the creator fields
            // and creation time and replacing only the JSON and the modified-user fields.
            var response = row == null
                ? _globalSettingsDal.Create(new DtoGlobalSettings { GlobalSettingsIndentificator = Constants.IncidentExtendedInformationConfigurationId, ValueJSon = json, ModifiedUserId = _user?.UserId, ModifiedUserName = _user?.UserName })
                : _globalSettingsDal.Update(new DtoGlobalSettings { Id = row.Id, GlobalSettingsIndentificator = row.GlobalSettingsIndentificator, ValueJSon = json, CreatedUserId = row.CreatedUserId, CreatedUserName = row.CreatedUserName, TimeCreated = row.TimeCreated, ModifiedUserId = _user?.UserId, ModifiedUserName = _user?.UserName });
            if (response == null || !response.Success)
            {
                throw new DtoGlobalSettingsException($"The global settings could not be saved: {response?.Message}");
            }

            // The caller's object becomes ManagerOptionInstance as it is;
            // ReplacePropsWithObjectsFromList is not run on it here.
            ManagerOptionInstance = options;
        }

        private DtoGlobalSettings FindRow(out bool readable)
        {
            // The filter narrows the list to the configuration row, and the page size of
            // int.MaxValue keeps a match from landing on a later page.
            var list = _globalSettingsDal.GetList(new DtoPaging
            {
                CountPerPage = int.MaxValue,
                Filters = new Dictionary<string, string> { { nameof(DtoGlobalSettings.GlobalSettingsIndentificator), Constants.IncidentExtendedInformationConfigurationId } },
            });
            readable = list != null && list.Success;
            // The identifier is compared again on the results, so only an exact match is returned,
            // and the first one wins if several rows carry it.
            return readable ? list.Value?.FirstOrDefault(o => o.GlobalSettingsIndentificator == Constants.IncidentExtendedInformationConfigurationId) : null;
        }
    }
}

namespace VideoOS.IM.Common.Service.ExternalAgents
{
    /// <summary>Calls another web API of the system with the server's own token.</summary>
    public interface IWebApiClient
    {
        Task<TResponse> ExecuteGetRequestAsync<TResponse>(Uri apiHostName, string path, CancellationToken cancellationToken = default(CancellationToken))
            where TResponse : class;

        /// <summary>
        /// requestBody defaults to null, which the class constraint on TRequestBody allows, so a
        /// call may leave out the body.
        /// </summary>
        Task<TResponse> ExecutePostRequestAsync<TRequestBody, TResponse>(Uri apiHostName, string path, TRequestBody requestBody = null, CancellationToken cancellationToken = default(CancellationToken))
            where TRequestBody : class where TResponse : class;

        Task<TResponse> ExecutePutRequestAsync<TRequestBody, TResponse>(Uri apiHostName, string path, TRequestBody requestBody = null, CancellationToken cancellationToken = default(CancellationToken))
            where TRequestBody : class where TResponse : class;

        Task<TResponse> ExecuteDeleteRequestAsync<TResponse>(Uri apiHostName, string path, CancellationToken cancellationToken = default(CancellationToken))
            where TResponse : class;
    }
}

namespace VideoOS.IM.Common.Service.Builders.HttpRequestMessages
{
    /// <summary>Builds an HTTP request: address, method, bearer token and a JSON body.</summary>
    public class HttpRequestMessageBuilder
    {
        /// <summary>
        /// No default: Build throws InvalidOperationException when WithHttpUri was never called or
        /// was given null.
        /// </summary>
        private Uri _uri;
        /// <summary>
        /// GET unless WithHttpMethod sets another method.
        /// </summary>
        private HttpMethod _method = HttpMethod.Get;
        private string _bearerToken;
        private object _content;

        /// <summary>
        /// Each With method returns the same builder so calls can be chained; calling one again
        /// overwrites its earlier value.
        /// </summary>
        public HttpRequestMessageBuilder WithHttpUri(Uri uri) { _uri = uri; return this; }

        public HttpRequestMessageBuilder WithHttpMethod(HttpMethod method) { _method = method; return this; }

        public HttpRequestMessageBuilder WithBearerToken(string token) { _bearerToken = token; return this; }

        public HttpRequestMessageBuilder WithHttpContent(object content) { _content = content; return this; }

        public HttpRequestMessage Build()
        {
            // Build may be called more than once; each call makes a new message from the current
            // fields.
            var message = new HttpRequestMessage(_method, _uri ?? throw new InvalidOperationException("No address was given."));
            // A null or empty token adds no Authorization header.
            if (!string.IsNullOrEmpty(_bearerToken))
            {
                message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _bearerToken);
            }
            if (_content != null)
            {
                // The object is serialized to JSON and sent as UTF-8 with content type
                // application/json; a null content leaves the request without a body.
                message.Content = new StringContent(JsonConvert.SerializeObject(_content), Encoding.UTF8, "application/json");
            }
            return message;
        }
    }
}
