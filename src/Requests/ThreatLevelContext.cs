namespace Ixdalin.Ace.AcsClient.Framework.Requests {
  /// <summary>
  /// Encapsulates all information required to activate a threat level.
  /// </summary>
  public class ThreatLevelContext
  {
    /// <summary>
    /// Gets or sets the threat level to be activated.
    /// </summary>
    public int ThreatLevel { get; set; }
  }
}
