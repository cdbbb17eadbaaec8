// Usage: dotnet run --project example -- <master host:port> <SQLite database file>
using System;
using Ixdalin.Ace.AcsClient.Framework;
using Ixdalin.Ace.AcsClient.Framework.Exceptions;
using Ixdalin.Ace.AcsClient.Framework.Requests;
using Ixdalin.Ace.AcsClient.Framework.Responses;

namespace Example {
  static class Program
  {
    /// <summary>
    /// Prints one call's outcome on a single line; result is appended as given, so a null result
    /// leaves the end blank.
    /// </summary>
    static void Print(string call, AcsCommandResponse response, object result = null)
    {
      Console.WriteLine($"{call}: Success={response.Success} ErrorCode={response.ErrorCode} ErrorMessage={response.ErrorMessage} {result}");
    }

    static void Main(string[] args)
    {
      using (var client = new AcsClient()) {
        try {
          // The client rewrites this OLE DB style string: Provider is dropped, Data Source and
          // Initial Catalog become Server and Database, and DbDriver goes in front.
          client.Initialize(new AcsClientOptions {
            MasterAddress = args[0],
            UserName = "operator",
            WorkstationName = Environment.MachineName,
            DbConnection = $"Data Source=localhost;Initial Catalog={args[1]};Provider=SQLOLEDB",
            DbDriver = "Driver=SQLite3",
            MacId = "MAC1"
          });
        } catch (AcsClientException e) {
          // Returning inside the using block still disposes the client.
          Console.WriteLine($"Initialize failed: {e.ErrorCode}: {e.Message}");
          return;
        }

        // Result is null on a failed call, hence the ?. when printing.
        var state = client.GetMacState();
        Print("GetMacState", state, state.Result?.State);
        Print("SwitchMac", client.SwitchMac());
        state = client.GetMacState();
        Print("GetMacState", state, state.Result?.State);

        Print("SetDigitalOutput", client.SetDigitalOutput(new SetDigitalOutputContext { DeviceId = "AMC1", Set = true }));
        // GetDigitalOutput is declared with the non-generic response type. The object behind it is
        // AcsCommandResponse<bool>, on failure as well, so the cast holds.
        var output = (AcsCommandResponse<bool>)client.GetDigitalOutput(new DeviceContext { DeviceId = "AMC1" });
        Print("GetDigitalOutput", output, output.Result);

        Print("SetPersonArea", client.SetPersonArea(new SetPersonAreaContext { PersonId = "P1", AreaId = "Lobby" }));
        // With the master unreachable, the counter can come from the database instead, and
        // LacOnline is then false.
        var counter = client.GetAreaCounter(new AreaContext { AreaId = "Lobby" });
        Print("GetAreaCounter", counter, $"Counter={counter.Result?.Counter} LacOnline={counter.Result?.LacOnline}");

        var status = client.GetDeviceStatus(new DeviceContext { DeviceId = "AMC1" });
        Print("GetDeviceStatus", status, $"{status.Result?.DfsBuffer} Objects={status.Result?.Objects.Count}");
      }
    }
  }
}
