namespace Ixdalin.Ace.AcsClient.Framework.Requests {
  /// <summary>
  /// Provides person information.
  /// </summary>
  public class PersonContext {
    /// <summary>
    /// Gets or sets the person id.
    /// </summary>
    public string PersonId { get; set; }

    /// <summary>
    /// Gets or sets a value that indicates whether the person is located or is to be located in the parking area.
    /// </summary>
    public bool IsParkingArea { get; set; }
  }
}
