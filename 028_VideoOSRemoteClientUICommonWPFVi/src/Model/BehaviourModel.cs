namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Model
{
  /// <summary>How the user is interacting with the player.</summary>
  internal class BehaviourModel
  {
    internal bool IsMouseOver { get; set; }
  }
}
