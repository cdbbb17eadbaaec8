using System.Collections.Generic;
using Ixdalin.Ace.AcsClient.Framework.Exceptions;
using Ixdalin.Ace.AcsClient.Framework.Requests;
using Ixdalin.Ace.AcsClient.Framework.Responses;
using Xunit;

namespace Ixdalin.Ace.AcsClient.Framework.Tests {
  public class CommandTests : ClientTest
  {
    /// <summary>
    /// Shows the error message when the call failed; the request must also be the very last line
    /// logged.
    /// </summary>
    void AssertSent(string request, AcsCommandResponse response)
    {
      Assert.True(response.Success, response.ErrorMessage);
      Assert.Equal((int)AcsClientErrorCode.NoError, response.ErrorCode);
      Assert.Equal(request, LastRequest);
    }

    [Fact]
    public void GetDeviceStatusGivesTheStatusAndTheDeviceObjects()
    {
      // Only the AMC1 row matches the device filter, so Objects holds one entry, mapping name to
      // type.
      Execute("INSERT INTO DeviceObjects VALUES (?, ?, ?)", "AMC1", "Reader1", "Reader");
      Execute("INSERT INTO DeviceObjects VALUES (?, ?, ?)", "AMC2", "Input1", "Input");
      // Sent first, so the master's status reply, which becomes DfsBuffer, names it as the
      // device's last request.
      Client.WarmStartAmc(new DeviceContext { DeviceId = "AMC1" });
      var response = Client.GetDeviceStatus(new DeviceContext { DeviceId = "AMC1" });
      AssertSent("GetDeviceStatus\tAMC1", response);
      Assert.Equal("AMC1", response.Result.DeviceId);
      Assert.Equal("Online Output=False LastRequest=WarmStartAmc", response.Result.DfsBuffer);
      Assert.Equal(new Dictionary<string, object> { ["Reader1"] = "Reader" }, response.Result.Objects);
    }

    [Fact]
    public void AmcRestarts()
    {
      AssertSent("ColdStartAmc\tAMC1", Client.ColdStartAmc(new DeviceContext { DeviceId = "AMC1" }));
      AssertSent("WarmStartAmc\tAMC1", Client.WarmStartAmc(new DeviceContext { DeviceId = "AMC1" }));
    }

    [Fact]
    public void MacRestartsAndSynchronize()
    {
      AssertSent("ColdStartMac\tMAC1", Client.ColdStartMac());
      AssertSent("WarmStartMac\tMAC1", Client.WarmStartMac());
      AssertSent("SynchronizeMac\tMAC1", Client.SynchronizeMac());
    }

    [Fact]
    public void SwitchMacTurnsTheMasterIntoASlave()
    {
      // A new master starts in the Master state.
      Assert.Equal(MacState.Master, Client.GetMacState().Result.State);
      AssertSent("SwitchMac\tMAC1", Client.SwitchMac());
      var response = Client.GetMacState();
      AssertSent("GetMacState\tMAC1", response);
      Assert.Equal("MAC1", response.Result.MacId);
      Assert.Equal(MacState.Slave, response.Result.State);
    }

    [Fact]
    public void MacParameters()
    {
      // The flag goes out as True and the duration as 30; the MAC id comes from the options, not
      // the context.
      AssertSent("SetAccessSequenceMonitoring\tMAC1\tTrue\t30",
                 Client.SetAccessSequenceMonitoring(new AsmContext { Enable = true, Duration = 30 }));
      // The parameter type goes out by its enum name.
      AssertSent("SetMacParameter\tMAC1\tAccessSequenceMonitoring\t1", Client.SetMacParameter(new SetMacParameterContext {
        DeviceId = "MAC1", ParameterType = MacParameterType.AccessSequenceMonitoring, Value = 1
      }));
    }

    [Fact]
    public void ThreatLevel()
    {
      AssertSent("ActivateThreatLevel\tMAC1\t3", Client.ActivateThreatLevel(new ThreatLevelContext { ThreatLevel = 3 }));
      AssertSent("DeactivateThreatLevel\tMAC1", Client.DeactivateThreatLevel());
    }

    [Fact]
    public void Whitelist()
    {
      var reader = new DeviceContext { DeviceId = "R1" };
      AssertSent("ActivateWhitelist\tR1", Client.ActivateWhitelist(reader));
      AssertSent("DeactivateWhitelist\tR1", Client.DeactivateWhitelist(reader));
      AssertSent("DeleteWhitelist\tR1", Client.DeleteWhitelist(reader));
      AssertSent("SynchronizeWhitelist\tR1", Client.SynchronizeWhitelist(reader));
    }

    [Fact]
    public void ReaderConfiguration()
    {
      AssertSent("ConfigureSimonsVossReader\tR1", Client.ConfigureSimonsVossReader(new DeviceContext { DeviceId = "R1" }));
    }

    [Fact]
    public void GrantAccess()
    {
      // Direction and mode also travel as enum names.
      AssertSent("GrantAccess\tD1\tInbound\tExtended", Client.GrantAccess(new GrantAccessContext {
        DeviceId = "D1", Direction = GrantAccessDirection.Inbound, Mode = OpeningMode.Extended
      }));
    }

    [Fact]
    public void AccessReply()
    {
      // AdditionalCheck is left unset, so it goes out as an empty last field after the tab.
      AssertSent("AccessReply\tR1\t4711\tTrue\t", Client.AccessReply(new AccessReplyContext {
        DeviceId = "R1", CardId = "4711", GrantAccess = true
      }));
    }

    [Fact]
    public void ReaderAndDoorParameters()
    {
      AssertSent("SetReaderParameter\tR1\tBlockMode\t1", Client.SetReaderParameter(new SetReaderParameterContext {
        DeviceId = "R1", ParameterType = ReaderParameterType.BlockMode, Value = 1
      }));
      AssertSent("SetDoorParameter\tD1\tPermanentOpen\t0", Client.SetDoorParameter(new SetDoorParameterContext {
        DeviceId = "D1", ParameterType = DoorParameterType.PermanentOpen, Value = 0
      }));
    }

    [Fact]
    public void DigitalInputsAndOutputs()
    {
      AssertSent("SetDigitalOutput\tOUT1\tTrue", Client.SetDigitalOutput(new SetDigitalOutputContext { DeviceId = "OUT1", Set = true }));
      // IsType checks the runtime type behind the non-generic declared return and gives the
      // response back typed.
      var output = Assert.IsType<AcsCommandResponse<bool>>(Client.GetDigitalOutput(new DeviceContext { DeviceId = "OUT1" }));
      AssertSent("GetDigitalOutput\tOUT1", output);
      Assert.True(output.Result);
      // IN1 is the input the fixture set up; IN2 is not, so it reads False.
      Assert.True(Assert.IsType<AcsCommandResponse<bool>>(Client.GetDigitalInput(new DeviceContext { DeviceId = "IN1" })).Result);
      Assert.False(Assert.IsType<AcsCommandResponse<bool>>(Client.GetDigitalInput(new DeviceContext { DeviceId = "IN2" })).Result);
    }

    [Fact]
    public void AnotherMacIsOffline()
    {
      // A second client on the same master logs in as MAC2. The master answers MAC commands for
      // any other id as offline, yet GetMacState still succeeds, with the state Offline.
      using (var client = new AcsClient()) {
        var options = Options();
        options.MacId = "MAC2";
        client.Initialize(options);
        AssertFails(AcsClientErrorCode.CommandFailedMacOffline, client.SwitchMac());
        Assert.Equal(MacState.Offline, client.GetMacState().Result.State);
      }
    }

    [Fact]
    public void ParameterTypeNoneIsInvalid()
    {
      // ParameterType is left at its default, which the master rejects as invalid.
      AssertFails(AcsClientErrorCode.CommandFailedParametersInvalid,
                  Client.SetDoorParameter(new SetDoorParameterContext { DeviceId = "D1" }));
    }

    [Fact]
    public void AStoppedMasterIsUnreachable()
    {
      // Stopping the master closes the connection, so the client's write or read fails and the
      // response is MasterUnreachable.
      Master.Dispose();
      AssertFails(AcsClientErrorCode.MasterUnreachable, Client.ColdStartAmc(new DeviceContext { DeviceId = "AMC1" }));
    }
  }
}
