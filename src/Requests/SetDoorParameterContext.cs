namespace Ixdalin.Ace.AcsClient.Framework.Requests {
  /// <summary>
  /// Encapsulates all information needed to set a door parameter.
  /// </summary>
  public class SetDoorParameterContext : DeviceContext
  {
    /// <summary>
    /// Gets or sets the parameter type.
    /// </summary>
    /// <seealso cref="IAcsClient.SetDoorParameter"/>
    public DoorParameterType ParameterType { get; set; }

    /// <summary>
    /// Gets or sets the parameter value.
    /// </summary>
    /// <seealso cref="IAcsClient.SetDoorParameter"/>
    public int Value { get; set; }
  }

  /// <summary>
  /// Defines all possible paramter types that can be configured for doors.
  /// </summary>
  public enum DoorParameterType
  {
    /// <summary>
    /// No parameter type.
    /// </summary>
    None,

    /// <summary>
    /// The PermanentOpen state of a door.
    /// </summary>
    PermanentOpen,

    /// <summary>
    /// The blocked state of a door.
    /// </summary>
    Block
  }
}
