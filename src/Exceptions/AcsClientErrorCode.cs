using Ixdalin.Ace.AcsClient.Framework.Properties;

namespace Ixdalin.Ace.AcsClient.Framework.Exceptions {
  /// <summary>
  /// Defines possible ACS errors that can occur.
  /// </summary>
  public enum AcsClientErrorCode
  {
    /// <summary>
    /// Indicates that an unknown error has occured.
    /// </summary>
    Unknown = -1,

    /// <summary>
    /// Indicates that there was no error. This an AcsCommandResponse is returned with this
    /// ErrorCode set for all commands that have been executed successfully.
    /// </summary>
    NoError,

    /// <summary>
    /// Indicates that the ACS client framework has not been initialized. Please initialize the framework
    /// using <see cref="IAcsClient.Initialize"/>.
    /// </summary>
    NotInitialized,

    /// <summary>
    /// Indicates that there was a problem connecting to the master controller software. Please make sure
    /// that the Master Controller software is running and that you provided the correct address in the
    /// initialize call.
    /// </summary>
    MasterUnreachable,

    /// <summary>
    /// Indicates that there was a problem connecting to the database. Please make sure
    /// that the database server is running and that you provided the correct connection string in
    /// the initialize call.
    /// </summary>
    DatabaseUnreachable,

    /// <summary>
    /// Indicates that the initialization failed due to one or more problems.
    /// </summary>
    InitializationFailed,

    /// <summary>
    /// One of several internal errors can incidate that there was a problem loading required
    /// resources while interacting with the Master Controller software. If this error is to be returned,
    /// the the application should be restarted. If the problem ocurrs again, please contact
    /// Customer Support.
    /// </summary>
    DeviceProxyCreationFailed,

    /// <summary>
    /// Indicates that the command failed due to a problem with the Master Controller software.
    /// Ths could be as severe as a non recoverable exception, or as trivial as a device not being found.
    /// </summary>
    CommandFailed,

    /// <summary>
    /// Indicates that the command failed because the provided parameters are not vaild. This code is only
    /// returned if the Master Controller software returns an error on the provided parameters.
    /// </summary>
    CommandFailedParametersInvalid,

    /// <summary>
    /// Indicates that a command to a MAC failed because the MAC is not online. Please check that the device ids
    /// in the provided context match the MAC ids configured in the system.
    /// </summary>
    CommandFailedMacOffline
  }

  /// <summary>
  /// Provides extension methods for the AcsClientErrorCode enum.
  /// </summary>
  public static class ErrorCodeExtensions
  {
    /// <summary>
    /// The placeholder takes the enum member name, so CommandFailed maps to the key
    /// AcsClientErrorCode_CommandFailed. Renaming an enum member without renaming its resource
    /// entry breaks the lookup for that code.
    /// </summary>
    const string ResourceFormat = "AcsClientErrorCode_{0}";

    /// <summary>
    /// If the specified AcsClientErrorCode is valid, return the error message loaded from the application resources.
    /// </summary>
    /// <param name="errorCode"></param>
    /// <returns>An error message matching the specified AcsClientErrorCode.</returns>
    public static string GetMessage(this AcsClientErrorCode errorCode)
    {
      // The key is built only for defined members; any other integer cast to the enum has no
      // resource entry and takes the default branch.
      string key;
      // Each listed case must match a member declared above and have a resource entry of the same
      // name. A member added to the enum but not listed here falls to the default and gets the
      // Unknown message.
      switch (errorCode) {
        case AcsClientErrorCode.Unknown:
        case AcsClientErrorCode.NoError:
        case AcsClientErrorCode.NotInitialized:
        case AcsClientErrorCode.MasterUnreachable:
        case AcsClientErrorCode.DatabaseUnreachable:
        case AcsClientErrorCode.InitializationFailed:
        case AcsClientErrorCode.DeviceProxyCreationFailed:
        case AcsClientErrorCode.CommandFailed:
        case AcsClientErrorCode.CommandFailedParametersInvalid:
        case AcsClientErrorCode.CommandFailedMacOffline:
          // ToString on a defined member yields its name, for example "MasterUnreachable", not its
          // number, which is what the resource key needs.
          key = string.Format(ResourceFormat, errorCode.ToString());
          break;
        default:
          // Undefined values, such as an int from AcsCommandResponse.ErrorCode cast to the enum,
          // return the Unknown message directly instead of going through the resource manager with
          // a key that has no entry.
          return Resources.AcsClientErrorCode_Unknown;
      }
      // ResourceManager.GetString returns null when no entry exists for the key, so a listed
      // member without a matching resource yields null instead of a message. The lookup uses the
      // current UI culture.
      return Resources.ResourceManager.GetString(key);
    }
  }
}
