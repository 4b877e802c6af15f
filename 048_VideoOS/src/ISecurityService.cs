/// <summary>
/// SecurityService contract
/// </summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.videoos/SecurityService/2008/05/Vmo/01", ConfigurationName="ISecurityService")]
public interface ISecurityService {
    
    /// <summary>
    /// Checks the permissions of an identity for a list of actions
    /// </summary>
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.videoos/SecurityService/2008/05/Vmo/01/ISecurityService/HasPermissionByActionList", ReplyAction="http://schemas.videoos/SecurityService/2008/05/Vmo/01/ISecurityService/HasPermissionByActionListResponse")]
    System.Threading.Tasks.Task<bool[]> HasPermissionByActionListAsync(string namespaceId, string identity, string[] actionList, string objectId);
}
