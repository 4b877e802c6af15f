// Namespace a file of this part imports and no type of the program fills (Controllers/webapi/v1/VideoOS.IM.Server.WebApi.cs).
namespace VideoOS.Utilities.Logging { }
