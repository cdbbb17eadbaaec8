// Stand-in for the ACS master controller software (MAC), which commands the AMC door controllers
// and can't be had here. It speaks the client's line protocol on 127.0.0.1, prints every request
// line it gets, and keeps in memory what the real master would hold for the client's requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs {
  /// <summary>
  /// A stand-in master controller; the tests start it in-process, the console program from the
  /// command line.
  /// </summary>
  public class MasterController : IDisposable
  {
    const string Invalid = "ERR\tCommandFailedParametersInvalid";

    static readonly string[] MacRequests = {
      "ColdStartMac", "WarmStartMac", "SynchronizeMac", "SwitchMac", "GetMacState", "SetAccessSequenceMonitoring",
      "SetMacParameter", "ActivateThreatLevel", "DeactivateThreatLevel"
    };

    static readonly string[] OtherRequests = {
      "GetDeviceStatus", "ColdStartAmc", "WarmStartAmc", "ActivateWhitelist", "DeactivateWhitelist", "DeleteWhitelist",
      "SynchronizeWhitelist", "ConfigureSimonsVossReader", "GrantAccess", "AccessReply", "SetReaderParameter",
      "SetDoorParameter", "GetDigitalInput", "GetDigitalOutput", "SetDigitalOutput",
      "SetPersonArea", "SetAllPersonsArea", "GetAreaCounter", "GetPersonArea"
    };

    readonly string macId;
    readonly IDictionary<string, string> areaParents;
    readonly HashSet<string> inputs;
    readonly TextWriter log;
    readonly Dictionary<string, bool> outputs = new Dictionary<string, bool>();
    readonly Dictionary<string, string> lastRequests = new Dictionary<string, string>();
    readonly Dictionary<(string PersonId, bool Parking), string> personAreas = new Dictionary<(string, bool), string>();
    readonly List<TcpClient> clients = new List<TcpClient>();
    string macState = "Master";
    TcpListener listener;

    public MasterController(string macId, IDictionary<string, string> areaParents, IEnumerable<string> inputs, TextWriter log)
    {
      this.macId = macId;
      this.areaParents = areaParents;
      this.inputs = new HashSet<string>(inputs);
      this.log = log;
    }

    /// <summary>
    /// Starts listening on 127.0.0.1 at <paramref name="port"/> (0: a free port) and returns the port.
    /// </summary>
    public int Start(int port)
    {
      listener = new TcpListener(IPAddress.Loopback, port);
      listener.Start();
      new Thread(Accept) { IsBackground = true }.Start();
      return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    /// <summary>
    /// Stops listening and closes every client connection.
    /// </summary>
    public void Dispose()
    {
      listener.Stop();
      lock (clients) {
        clients.ForEach(client => client.Dispose());
      }
    }

    void Accept()
    {
      try {
        while (true) {
          TcpClient client = listener.AcceptTcpClient();
          lock (clients) {
            clients.Add(client);
          }
          new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
      } catch (Exception e) when (e is SocketException || e is InvalidOperationException) {
        // The listener was stopped.
      }
    }

    void Serve(TcpClient client)
    {
      try {
        var reader = new StreamReader(client.GetStream(), Encoding.UTF8);
        var writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
        string line;
        while ((line = reader.ReadLine()) != null) {
          lock (this) {
            log.WriteLine(line);
            writer.WriteLine(Answer(line.Split('\t')));
          }
        }
      } catch (Exception e) when (e is IOException || e is ObjectDisposedException) {
        // The connection was closed.
      }
    }

    string Answer(string[] fields)
    {
      string name = fields[0];
      if (name == "Login") {
        return "OK";
      }
      bool macRequest = MacRequests.Contains(name);
      if (!macRequest && !OtherRequests.Contains(name)) {
        return "ERR\tCommandFailed";
      }
      string id = Field(fields, 1);
      if (id.Length == 0 || (name == "SetPersonArea" && Field(fields, 2).Length == 0)
          || (name.EndsWith("Parameter") && Field(fields, 2) == "None")) {
        return Invalid;
      }
      if (macRequest && id != macId) {
        return name == "GetMacState" ? "OK\tOffline" : "ERR\tCommandFailedMacOffline";
      }
      lastRequests.TryGetValue(id, out string lastRequest);
      lastRequests[id] = name;
      bool parking = fields[fields.Length - 1] == bool.TrueString;
      switch (name) {
        case "GetMacState":
          return "OK\t" + macState;
        case "SwitchMac":
          macState = macState == "Master" ? "Slave" : "Master";
          break;
        case "SetDigitalOutput":
          outputs[id] = Field(fields, 2) == bool.TrueString;
          break;
        case "GetDigitalOutput":
          return "OK\t" + outputs.GetValueOrDefault(id);
        case "GetDigitalInput":
          return "OK\t" + inputs.Contains(id);
        case "GetDeviceStatus":
          return $"OK\tOnline Output={outputs.GetValueOrDefault(id)} LastRequest={lastRequest ?? "None"}";
        case "SetPersonArea":
          personAreas[(id, parking)] = Field(fields, 2);
          break;
        case "GetPersonArea":
          personAreas.TryGetValue((id, parking), out string area);
          return "OK\t" + area;
        case "GetAreaCounter":
          return "OK\t" + personAreas.Count(person => person.Key.Parking == parking && person.Value == id);
        case "SetAllPersonsArea":
          if (!areaParents.TryGetValue(id, out string parent)) {
            return Invalid;
          }
          foreach (var person in personAreas.Where(person => person.Key.Parking == parking && IsWithin(person.Value, id)).ToList()) {
            personAreas[person.Key] = parent;
          }
          break;
      }
      return "OK";
    }

    bool IsWithin(string area, string ancestor)
    {
      for (; area != null; areaParents.TryGetValue(area, out area)) {
        if (area == ancestor) {
          return true;
        }
      }
      return false;
    }

    static string Field(string[] fields, int index)
    {
      return index < fields.Length ? fields[index] : string.Empty;
    }
  }
}
