namespace Ixdalin.Ace.AcsClient.Framework.Requests {
  /// <summary>
  /// Encapsulates all information required to move a person to an area.
  /// </summary>
  public class SetPersonAreaContext : AreaContext {
    /// <summary>
    /// Gets or sets the id of the person whose area is to be changed.
    /// </summary>
    public string PersonId { get; set; }
  }
}
