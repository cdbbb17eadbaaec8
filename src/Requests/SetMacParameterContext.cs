namespace Ixdalin.Ace.AcsClient.Framework.Requests {
  /// <summary>
  /// Encapsulates all information needed to set a MAC parameter.
  /// </summary>
  public class SetMacParameterContext : DeviceContext
  {
    /// <summary>
    /// Gets or sets the parameter type.
    /// </summary>
    /// <seealso cref="IAcsClient.SetMacParameter"/>
    public MacParameterType ParameterType { get; set; }

    /// <summary>
    /// Gets or sets the parameter value.
    /// </summary>
    /// <seealso cref="IAcsClient.SetMacParameter"/>
    public int Value { get; set; }
  }

  /// <summary>
  /// Defines all possible MAC parameter types that can be configured.
  /// </summary>
  public enum MacParameterType
  {
    /// <summary>
    /// No parameter type.
    /// </summary>
    None,

    /// <summary>
    /// Used to configure the Access Sequence Monitoring in the MAC. This can also be done through the Configuration
    /// Client application.
    /// </summary>
    AccessSequenceMonitoring
  }
}
