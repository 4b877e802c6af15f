namespace VideoOS.GatewayService.WebSocketProxy;

/// <summary>
/// This interface shows how to get the storage location for the data files.
/// </summary>
public interface IDataLocation
{
    /// <summary>
    /// The location for the files
    /// </summary>
    string AbsolutePath { get; }
}
