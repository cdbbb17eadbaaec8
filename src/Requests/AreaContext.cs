namespace Ixdalin.Ace.AcsClient.Framework.Requests {
  /// <summary>
  /// Provides area information.
  /// </summary>
  public class AreaContext {
    /// <summary>
    /// Gets or sets the area id.
    /// </summary>
    public string AreaId { get; set; }

    /// <summary>
    /// Gets or sets a value that indicates whether this area is the parking area.
    /// </summary>
    public bool IsParkingArea { get; set; }
  }
}
