namespace Ixdalin.Ace.AcsClient.Framework.Requests {
  /// <summary>
  /// Encapsulates all information needed to activate or deactivate Access Sequence Monitoring (ASM).
  /// </summary>
  /// <see cref="IAcsClient.SetAccessSequenceMonitoring"/>
  public class AsmContext
  {
    /// <summary>
    /// Set this property to <c>true</c> to enable ASM. Set it to <c>false</c> to disable ASM.
    /// </summary>
    public bool Enable { get; set; }

    /// <summary>
    /// Gets or sets the ASM request duration. If this property is set to <c>0</c>, ASM will be enabled
    /// or disabled forever.
    /// </summary>
    public int Duration { get; set; }
  }
}
