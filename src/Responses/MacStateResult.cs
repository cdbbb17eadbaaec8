namespace Ixdalin.Ace.AcsClient.Framework.Responses {
  /// <summary>
  /// Provides information about the result of a MAC status request.
  /// </summary>
  public class MacStateResult
  {
    /// <summary>
    /// Gets or sets the Id of the MAC that was requested.
    /// </summary>
    public string MacId { get; set; }

    /// <summary>
    /// Gets or sets the state of the MAC.
    /// </summary>
    public MacState State { get; set; }
  }

  /// <summary>
  /// Defines the states a MAC can be in.
  /// </summary>
  public enum MacState
  {
    /// <summary>
    /// Indicates that the state of the MAC could not be determined.
    /// </summary>
    Unknown = 3,

    /// <summary>
    /// Indicates that the MAC is offline.
    /// </summary>
    Offline = 0,

    /// <summary>
    /// Indicates that the MAC is the Master MAC.
    /// </summary>
    Master = 1,

    /// <summary>
    /// Indicates that the MAC is a Slave MAC.
    /// </summary>
    Slave = 2
  }
}
