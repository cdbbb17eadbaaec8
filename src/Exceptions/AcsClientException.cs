using System;

namespace Ixdalin.Ace.AcsClient.Framework.Exceptions {
  /// <summary>
  /// The exception thrown when the ACS client API cannot be initialized.
  /// </summary>
  public class AcsClientException : Exception
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AcsClientException"/> class with the message of
    /// the specified <paramref name="errorCode"/>.
    /// </summary>
    /// <param name="errorCode">The error code that describes what went wrong.</param>
    public AcsClientException(AcsClientErrorCode errorCode) : base(errorCode.GetMessage())
    {
      ErrorCode = errorCode;
    }

    /// <summary>
    /// Gets the error code that describes what went wrong.
    /// </summary>
    public AcsClientErrorCode ErrorCode { get; }
  }
}
