using System;
using Ixdalin.Ace.AcsClient.Framework.Exceptions;
using Ixdalin.Ace.AcsClient.Framework.Requests;
using Ixdalin.Ace.AcsClient.Framework.Responses;

namespace Ixdalin.Ace.AcsClient.Framework {
  /// <summary>
  /// The public interface of the ACS client API.
  /// </summary>
  public interface IAcsClient : IDisposable {
    #region Initialize

    /// <summary>
    /// Initializes access to the ACS api.
    /// </summary>
    /// <param name="options">The options required to initialize the ACS client API.</param>
    void Initialize(AcsClientOptions options);
    #endregion

    string ConvertDBString(string DBConnect);


    #region Device operations
    /// <summary>
    /// Gets the status for the device specified in the <paramref name="context"/>.
    /// </summary>
    /// <param name="context">Provides information to identify the device whose status is required.</param>
    /// <returns>The state of a device.</returns>
    AcsCommandResponse<DeviceStatusResult> GetDeviceStatus(DeviceContext context);

    /// <summary>
    /// Sends a cold start request to an AMC.
    /// </summary>
    /// <param name="context">Provides information to identify the device the cold start is to be sent to.</param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse ColdStartAmc(DeviceContext context);

    /// <summary>
    /// Sends a warm start request to an AMC.
    /// </summary
    /// <param name="context">Provides information to identify the device the warm start is to be sent to.</param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse WarmStartAmc(DeviceContext context);
    #endregion

    #region Mac operations

    /// <summary>
    /// Sends a cold start request to all AMCs in the MAC.
    /// </summary>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse ColdStartMac();

    /// <summary>
    /// Sends a warm start request to all AMCs in the MAC.
    /// </summary>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse WarmStartMac();

    /// <summary>
    /// Sends a synchronization request to all AMCs in the MAC.
    /// </summary>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse SynchronizeMac();

    /// <summary>
    /// Requests a switch to Master or Slave MAC mode. If the MAC is already Master,
    /// then a switch to Slave is requested. If the MAC is Slave, a switch to Master is
    /// requested.
    /// </summary>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse SwitchMac();

    /// <summary>
    /// Requests the state of the default MAC as passed in the initialize options.
    /// </summary>
    /// <returns>The MAC state.</returns>
    AcsCommandResponse<MacStateResult> GetMacState();
    #endregion

    #region Mac / Device Parameters
    /// <summary>
    /// Sets Access Sequence Monitoring on a MAC as described in the context.
    /// </summary>
    /// <param name="context">All information required to activation or deactivation of ASM.</param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse SetAccessSequenceMonitoring(AsmContext context);

    /// <summary>
    /// Sets a MAC parameter.
    /// </summary>
    /// <param name="context">All required information to set a MAC parameter.</param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse SetMacParameter(SetMacParameterContext context);
    #endregion

    #region Threat level
    /// <summary>
    /// Activates a threat level.
    /// </summary>
    /// <param name="context">The context containing the threat level to activate.</param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse ActivateThreatLevel(ThreatLevelContext context);

    /// <summary>
    /// Deactivates all curretly active threat levels.
    /// </summary>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse DeactivateThreatLevel();
    #endregion

    #region Whitelist
    /// <summary>
    /// Enables the white list on the device specified in the context.
    /// </summary>
    /// <param name="context">
    /// Provides information to identify the device the request is to be sent to.
    /// </param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse ActivateWhitelist(DeviceContext context);

    /// <summary>
    /// Disables the white list on the device specified in the context.
    /// </summary>
    /// <param name="context">
    /// Provides information to identify the device the request is to be sent to.
    /// </param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse DeactivateWhitelist(DeviceContext context);

    /// <summary>
    /// Deletes the white list on the device specified in the context.
    /// </summary>
    /// <param name="context">
    /// Provides information to identify the device the request is to be sent to.
    /// </param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse DeleteWhitelist(DeviceContext context);

    /// <summary>
    /// Synchronizes the white list on the device specified in the context with the database content.
    /// </summary>
    /// <param name="context">
    /// Provides information to identify the device the request is to be sent to.
    /// </param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse SynchronizeWhitelist(DeviceContext context);
    #endregion

    #region Reader
    /// <summary>
    /// Configures the Simons Voss reader specified in the context.
    /// </summary>
    /// <param name="context">
    /// Provides information to identify the device the request is to be sent to.
    /// </param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse ConfigureSimonsVossReader(DeviceContext context);
    #endregion

    #region Security operations
    /// <summary>
    /// Gives access to all doors/gates having at least one reader that is controlled by a MAC.
    /// </summary>
    /// <param name="context">
    /// Provides information to identify the device the request is to be sent to.
    /// </param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse GrantAccess(GrantAccessContext context);

    /// <summary>
    /// Gives access to all doors/gates having at least one reader that is controlled by a MAC.
    /// </summary>
    /// <param name="context">
    /// Provides information to identify who access is to be granted to and where.
    /// </param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse AccessReply(AccessReplyContext context);


    /// <summary>
    /// Sets the reader parameter.
    /// </summary>
    /// <param name="context">
    /// Provides information to identify the device the request is to be sent to.
    /// </param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse SetReaderParameter(SetReaderParameterContext context);

    /// <summary>
    /// Sets the door parameter.
    /// </summary>
    /// <param name="context">
    /// Provides information to identify the device the request is to be sent to.
    /// </param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse SetDoorParameter(SetDoorParameterContext context);
    #endregion

    #region Area operations

    /// <summary>
    /// Sets the area the specified <see cref="SetPersonAreaContext.PersonId"/> is located in.
    /// </summary>
    /// <param name="context">Provides the required information to move a person to an area.</param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse SetPersonArea(SetPersonAreaContext context);

    /// <summary>
    /// Moves all persons that are members of the provided area or any of its descendants to the
    /// parent area.
    /// </summary>
    /// <param name="context">Provides the required information to move people.</param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse SetAllPersonsArea(AreaContext context);

    /// <summary>
    /// Gets the area counter value as provided by the LAC for the specified
    /// <see cref="AreaContext.AreaId"/>.
    /// </summary>
    /// <param name="context">Provides the required information to check an area's counter.</param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse<AreaCounterResult> GetAreaCounter(AreaContext context);

    /// <summary>
    /// Gets the area the <see cref="PersonContext.PersonId"/> is currently located in.
    /// </summary>
    /// <param name="context">Provides the required information to get a person's area location.</param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse<PersonAreaResult> GetPersonArea(PersonContext context);
    #endregion

    #region IO operation

    /// <summary>
    /// Gets the Input state.
    /// </summary>
    /// <param name="context">Provides the required information.</param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse GetDigitalInput(DeviceContext context);

    /// <summary>
    /// Gets the Output state.
    /// </summary>
    /// <param name="context">Provides the required information.</param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse GetDigitalOutput(DeviceContext context);

    /// <summary>
    /// Sets the Digital Output.
    /// </summary>
    /// <param name="context">Provides the required information.</param>
    /// <returns>An <see cref="AcsCommandResponse"/>.</returns>
    AcsCommandResponse SetDigitalOutput(SetDigitalOutputContext context);
    #endregion

  }
}
