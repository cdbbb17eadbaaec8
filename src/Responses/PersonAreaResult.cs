namespace Ixdalin.Ace.AcsClient.Framework.Responses {
  /// <summary>
  /// Provides information about a get person area request.
  /// </summary>
  public class PersonAreaResult
  {
    /// <summary>
    /// Gets or sets the id of the person for which the area information is provided.
    /// </summary>
    public string PersonId { get; set; }

    /// <summary>
    /// Gets or sets the id of the area this person is located in. If this person is combined
    /// with other people and must be members of the same area, all of them are located in the
    /// same area.
    /// </summary>
    public string AreaId { get; set; }
  }
}
