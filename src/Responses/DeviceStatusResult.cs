using System.Collections;
using System.Collections.Generic;

namespace Ixdalin.Ace.AcsClient.Framework.Responses {
  /// <summary>
  /// A result containing information about a devices status and any other information we could get from
  /// the database.
  /// </summary>
  public class DeviceStatusResult
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="DeviceStatusResult"/> class.
    /// </summary>
    public DeviceStatusResult()
    {
      // The dictionary starts empty rather than null, so callers can read or add entries without a
      // null check even when no objects were found; setting the property to null later removes
      // that guarantee.
      Objects = new Dictionary<string, object>();
    }

    /// <summary>
    /// Gets or sets the id of the device for which the status information is provided.
    /// </summary>
    public string DeviceId { get; set; }

    /// <summary>
    /// Gets or sets the result of the CheckStatus command executed on an online device. In any other case
    /// it is reasonable to check this value and see if it matches any of the expected values.
    /// </summary>
    public string DfsBuffer { get; set; }

    /// <summary>
    /// Gets or sets a dictionary with objects of interest. This usually contains objects such as readers, inputs,
    /// and outputs.
    /// </summary>
    public IDictionary<string, object> Objects { get; set; }
  }
}
