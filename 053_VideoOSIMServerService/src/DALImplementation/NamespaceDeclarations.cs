// Namespaces files of this part import and no type of the program fills (DtoGlobalSettingsDAL.cs, DtoIncidentCallDAL.cs).
namespace VideoOS.IM.Server.RepositoryModel.RepoResponseObjectModels.GlobalSettings { }
namespace VideoOS.IM.Server.RepositoryModel.RepoResponseObjectModels.IncidentCall { }
