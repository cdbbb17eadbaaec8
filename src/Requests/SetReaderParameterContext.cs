namespace Ixdalin.Ace.AcsClient.Framework.Requests {
  /// <summary>
  /// Encapsulates all information needed to set a reader parameter.
  /// </summary>
  public class SetReaderParameterContext : DeviceContext
  {
    /// <summary>
    /// Gets or sets the parameter type.
    /// </summary>
    /// <seealso cref="IAcsClient.SetReaderParameter"/>
    public ReaderParameterType ParameterType { get; set; }

    /// <summary>
    /// Gets or sets the parameter value.
    /// </summary>
    /// <seealso cref="IAcsClient.SetReaderParameter"/>
    public int Value { get; set; }
  }

  /// <summary>
  /// Defines all possible reader parameter types that can be configured for readers.
  /// </summary>
  public enum ReaderParameterType
  {
    /// <summary>
    /// No parameter type.
    /// </summary>
    None,

    /// <summary>
    /// The AccessSequenceMonitoring state of a reader.
    /// </summary>
    AccessSequenceMonitoring,

    /// <summary>
    /// THe reader manual mode state.
    /// </summary>
    ManualMode,

    /// <summary>
    /// The reader block mode state.
    /// </summary>
    BlockMode
  }
}
