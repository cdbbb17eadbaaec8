namespace Ixdalin.Ace.AcsClient.Framework.Requests {
  /// <summary>
  /// Encapsulates all information needed to unlock a door.
  /// </summary>
  /// <see cref="IAcsClient.GrantAccess"/>
  public class GrantAccessContext : DeviceContext {
    /// <summary>
    /// Gets or sets the direction to use when unlocking a door. If the door entity for the given <see cref="DeviceContext.DeviceId"/> is not an interlock,
    /// the method will throw.
    /// </summary>
    public GrantAccessDirection Direction { get; set; }

    /// <summary>
    /// Gets or sets the opening mode.
    /// </summary>
    public OpeningMode Mode { get; set; }
  }

  /// <summary>
  /// Defines all possible opening modes.
  /// </summary>
  public enum OpeningMode {
    /// <summary>
    /// Normal
    /// </summary>
    Normal = 1,
    /// <summary>
    /// Extended
    /// </summary>
    Extended,
    /// <summary>
    /// Sliding
    /// </summary>
    Sliding
  }

  /// <summary>
  /// Defines the directions to use when unlocking doors with a combined door type.
  /// </summary>
  public enum GrantAccessDirection {
    /// <summary>
    /// Use the selected device
    /// </summary>
    NotSpecified,
    /// <summary>
    /// Use the Inbound device
    /// </summary>
    Inbound,
    /// <summary>
    /// Use the Outbound device
    /// </summary>
    Outbound
  }
}
