namespace Ixdalin.Ace.AcsClient.Framework.Responses {
  /// <summary>
  /// Provides information about the last area counter request.
  /// </summary>
  public class AreaCounterResult
  {
    /// <summary>
    /// Gets or sets the Id of the area that was requested.
    /// </summary>
    public string AreaId { get; set; }

    /// <summary>
    /// Gets or sets the area counter value. This is the number of person counted in the area.
    /// </summary>
    public int Counter { get; set; }

    /// <summary>
    /// Gets or sets a value that indicates whether the area counter was retrieved from LAC or if the
    /// host relied on the information saved in the database.
    /// </summary>
    public bool LacOnline { get; set; }
  }
}
