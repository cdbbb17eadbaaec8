namespace Ixdalin.Ace.AcsClient.Framework.Requests {
  /// <summary>
  /// Encapsulates all information needed to set digital output on an AMC.
  /// </summary>
  public class SetDigitalOutputContext : DeviceContext
  {
    /// <summary>
    /// Set this property to <c>true</c> to trigger setting of digital output state to high,
    /// othewise set to <c>false</c> to set the digital output state to low.
    /// </summary>
    public bool Set { get; set; }
  }
}
