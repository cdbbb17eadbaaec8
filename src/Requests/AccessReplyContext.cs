namespace Ixdalin.Ace.AcsClient.Framework.Requests {
  /// <summary>
  /// Encapsulates all information needed to grant or deny acces through a host controlled reader.
  /// </summary>
  /// <see cref="IAcsClient.AccessReply"/>
  public class AccessReplyContext : DeviceContext
  {
    /// <summary>
    /// Gets or sets the card id.
    /// </summary>
    public string CardId { get; set; }

    /// <summary>
    /// Set this property to <c>true</c> to grant access. This performs an unlock on a door that might be attached to a host controlled reader, but
    /// is not guaranteed to do so. It is up to the ACS configuration client application to decide where
    /// access needs to be granted and where it should be denied.
    /// Set this property to <c>false</c> to deny access.
    /// </summary>
    public bool GrantAccess { get; set; }

    /// <summary>
    /// Gets or sets an optional additional check. Describes additional access information, such as 'PIN' or
    /// any other information supported by ACS for which there is a language resource.
    /// </summary>
    public string AdditionalCheck { get; set; }
  }
}
