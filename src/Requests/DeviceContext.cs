namespace Ixdalin.Ace.AcsClient.Framework.Requests
{
  /// <summary>
  /// A base command context that defines a command that targets a specific device using
  /// the device Id.
  /// </summary>
  public class DeviceContext
  {
    /// <summary>
    /// Gets or sets the id of the device on which the provided command is to be executed.
    /// </summary>
    public string DeviceId { get; set; }
  }
}
