using Ixdalin.Ace.AcsClient.Framework.Exceptions;

namespace Ixdalin.Ace.AcsClient.Framework.Responses {
  /// <summary>
  /// Provides information about the success or failure of an ACS command request.
  /// </summary>
  public class AcsCommandResponse {
    /// <summary>
    /// Gets or sets a value that indicates whether this command was successful or caused an error.
    /// </summary>
    public bool Success { get; set; }

    /// <summary>
    /// Gets or sets an error message if this command was not successful.
    /// </summary>
    public string ErrorMessage { get; set; }

    /// <summary>
    /// Gets or sets the error code that describes what went wrong if this command was not successful.
    /// If this command was successful, <see cref="AcsClientErrorCode.NoError"/> will be returned.
    /// </summary>
    /// <remarks>
    /// Set this property to one of the AcsClientErrorCode enumerable to indicate an error state.
    /// </remarks>
    public int ErrorCode { get; set; }
  }

  /// <summary>
  /// A command response that provides a value of the type T, if no error occurred while the command
  /// was executed.
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public class AcsCommandResponse<T> : AcsCommandResponse
  {
    /// <summary>
    /// Gets or sets the command result, if the command execution was successful.
    /// </summary>
    public T Result { get; set; }
  }
}
