// Namespace a file of this part imports and no type of the program fills (RepositoryIncidentHelperFunctions.cs).
namespace VideoOS.IM.Server.RepositoryModel.Model.Implementations.Draft { }
