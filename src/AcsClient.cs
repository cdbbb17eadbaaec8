/*
 * Connects the client interface to the master controller over one TCP line protocol and to the ACS
 * database over ODBC. Initialize must succeed first. It takes the connection string from the
 * options or, on Windows, from the registry, rewrites it with ConvertDBString, opens the database,
 * connects to host:port and sends a Login line; on the failures it checks for, it disposes what it
 * opened and throws AcsClientException. Every command then goes through Send<T>, which writes one
 * tab-joined request line, reads one reply line and maps OK or an error name into a response, with
 * an optional converter for the reply value. GetDeviceStatus adds a database read on success, and
 * GetAreaCounter falls back to the database when the master is unreachable. Dispose clears the
 * connection fields, after which commands report NotInitialized.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Ixdalin.Ace.AcsClient.Framework.Exceptions;
using Ixdalin.Ace.AcsClient.Framework.Requests;
using Ixdalin.Ace.AcsClient.Framework.Responses;
using Microsoft.Win32;

namespace Ixdalin.Ace.AcsClient.Framework {
  /// <summary>
  /// The ACS client API: sends commands to the master controller software over one TCP connection,
  /// one tab separated line per request and per reply, and reads the ACS database over ODBC.
  /// </summary>
  public class AcsClient : IAcsClient
  {
    /// <summary>
    /// Read only on Windows, and only when the options give no DbConnection.
    /// </summary>
    const string RegistryKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Ixdalin\ACE";

    AcsClientOptions options;
    OdbcConnection database;
    /// <summary>
    /// The reader and writer share the one TCP stream. All three are set by Initialize and cleared
    /// by Dispose, and a null writer is how Send tells that the client is not initialized.
    /// </summary>
    TcpClient master;
    StreamReader reader;
    StreamWriter writer;

    /// <inheritdoc/>
    public void Initialize(AcsClientOptions options)
    {
      // These checks throw before anything is opened, so nothing needs disposing.
      if (options == null || string.IsNullOrEmpty(options.MasterAddress)) {
        throw new AcsClientException(AcsClientErrorCode.InitializationFailed);
      }
      // Stored before the database opens, because ConvertDBString reads DbDriver from it.
      this.options = options;
      string connectionString = options.DbConnection;
      if (string.IsNullOrEmpty(connectionString) && OperatingSystem.IsWindows()) {
        connectionString = Registry.GetValue(RegistryKey, "DbConnection", null) as string;
      }
      if (string.IsNullOrEmpty(connectionString)) {
        throw new AcsClientException(AcsClientErrorCode.InitializationFailed);
      }

      try {
        database = new OdbcConnection(ConvertDBString(connectionString));
        database.Open();
      } catch (Exception e) when (e is OdbcException || e is ArgumentException) {
        // Dispose clears the fields, so the client stays uninitialized; the options stay stored.
        Dispose();
        throw new AcsClientException(AcsClientErrorCode.DatabaseUnreachable);
      }

      try {
        int separator = options.MasterAddress.LastIndexOf(':');
        master = new TcpClient(options.MasterAddress.Substring(0, separator),
                               int.Parse(options.MasterAddress.Substring(separator + 1)));
        reader = new StreamReader(master.GetStream(), Encoding.UTF8);
        // AutoFlush sends each line at once. A UTF8Encoding without a byte order mark keeps the
        // writer from sending one ahead of the first request line.
        writer = new StreamWriter(master.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
      } catch (Exception e) when (e is SocketException || e is FormatException || e is ArgumentException) {
        Dispose();
        throw new AcsClientException(AcsClientErrorCode.MasterUnreachable);
      }
      // Login is the first line sent; any reply but OK, or a lost connection, fails Initialize.
      if (!Send("Login", options.UserName, options.WorkstationName, options.MacId).Success) {
        Dispose();
        throw new AcsClientException(AcsClientErrorCode.MasterUnreachable);
      }
    }

    /// <inheritdoc/>
    public string ConvertDBString(string DBConnect)
    {
      // Builds an ODBC string from an OLE DB style one: the options' driver goes first, then each
      // pair in order. With DbDriver Driver=SQLite3, the string Data Source=localhost;Initial
      // Catalog=/tmp/acs.db;Provider=SQLOLEDB gives
      // Driver=SQLite3;Server=localhost;Database=/tmp/acs.db. Called before Initialize, options is
      // null and no driver is added.
      string driver = options?.DbDriver;
      var pairs = new List<string>();
      if (!string.IsNullOrEmpty(driver)) {
        pairs.Add(driver);
      }
      foreach (string pair in DBConnect.Split(';', StringSplitOptions.RemoveEmptyEntries)) {
        int separator = pair.IndexOf('=');
        // A piece without = keeps its whole text as key and gets an empty value; keys and values
        // are trimmed.
        string key = (separator < 0 ? pair : pair.Substring(0, separator)).Trim();
        string value = separator < 0 ? string.Empty : pair.Substring(separator + 1).Trim();
        // Keys are matched in any case; keys not listed here pass through as written.
        switch (key.ToLowerInvariant()) {
          case "provider":
            continue;
          case "driver":
            // The string's own Driver is dropped only when the options already supplied one.
            if (!string.IsNullOrEmpty(driver)) {
              continue;
            }
            break;
          case "data source":
            key = "Server";
            break;
          case "initial catalog":
            key = "Database";
            break;
          case "user id":
            key = "UID";
            break;
          case "password":
            key = "PWD";
            break;
          case "trusted_connection":
            key = "Trusted_Connection";
            // Only True, in any case, becomes Yes; other values pass unchanged.
            if (value.Equals("True", StringComparison.OrdinalIgnoreCase)) {
              value = "Yes";
            }
            break;
        }
        pairs.Add(key + "=" + value);
      }
      return string.Join(";", pairs);
    }

    /// <inheritdoc/>
    public AcsCommandResponse<DeviceStatusResult> GetDeviceStatus(DeviceContext context)
    {
      // The callback runs only on an OK reply, so the database is read only then; the reply value
      // becomes DfsBuffer.
      return Send(status => {
        var result = new DeviceStatusResult { DeviceId = context.DeviceId, DfsBuffer = status };
        using (var command = new OdbcCommand("SELECT ObjectName, ObjectType FROM DeviceObjects WHERE DeviceId = ?", database)) {
          command.Parameters.AddWithValue("DeviceId", context.DeviceId);
          using (var rows = command.ExecuteReader()) {
            while (rows.Read()) {
              // A repeated object name overwrites the earlier entry.
              result.Objects[rows.GetString(0)] = rows.GetValue(1);
            }
          }
        }
        return result;
      }, "GetDeviceStatus", context.DeviceId);
    }

    /// <inheritdoc/>
    public AcsCommandResponse ColdStartAmc(DeviceContext context)
    {
      return Send("ColdStartAmc", context.DeviceId);
    }

    /// <inheritdoc/>
    public AcsCommandResponse WarmStartAmc(DeviceContext context)
    {
      return Send("WarmStartAmc", context.DeviceId);
    }

    /// <inheritdoc/>
    public AcsCommandResponse ColdStartMac()
    {
      // Before Initialize, options is null and this field would go out empty, but Send returns
      // NotInitialized before writing anything, since the writer is null too.
      return Send("ColdStartMac", options?.MacId);
    }

    /// <inheritdoc/>
    public AcsCommandResponse WarmStartMac()
    {
      return Send("WarmStartMac", options?.MacId);
    }

    /// <inheritdoc/>
    public AcsCommandResponse SynchronizeMac()
    {
      return Send("SynchronizeMac", options?.MacId);
    }

    /// <inheritdoc/>
    public AcsCommandResponse SwitchMac()
    {
      return Send("SwitchMac", options?.MacId);
    }

    /// <inheritdoc/>
    public AcsCommandResponse<MacStateResult> GetMacState()
    {
      // options is used without ?. here because the callback runs only after an OK reply, which
      // needs Initialize. A state name that is not a MacState member, or an empty value, gives
      // MacState.Unknown.
      return Send(state => new MacStateResult { MacId = options.MacId, State = ParseName(state, MacState.Unknown) },
                  "GetMacState", options?.MacId);
    }

    /// <inheritdoc/>
    public AcsCommandResponse SetAccessSequenceMonitoring(AsmContext context)
    {
      return Send("SetAccessSequenceMonitoring", options?.MacId, context.Enable, context.Duration);
    }

    /// <inheritdoc/>
    public AcsCommandResponse SetMacParameter(SetMacParameterContext context)
    {
      return Send("SetMacParameter", context.DeviceId, context.ParameterType, context.Value);
    }

    /// <inheritdoc/>
    public AcsCommandResponse ActivateThreatLevel(ThreatLevelContext context)
    {
      return Send("ActivateThreatLevel", options?.MacId, context.ThreatLevel);
    }

    /// <inheritdoc/>
    public AcsCommandResponse DeactivateThreatLevel()
    {
      return Send("DeactivateThreatLevel", options?.MacId);
    }

    /// <inheritdoc/>
    public AcsCommandResponse ActivateWhitelist(DeviceContext context)
    {
      return Send("ActivateWhitelist", context.DeviceId);
    }

    /// <inheritdoc/>
    public AcsCommandResponse DeactivateWhitelist(DeviceContext context)
    {
      return Send("DeactivateWhitelist", context.DeviceId);
    }

    /// <inheritdoc/>
    public AcsCommandResponse DeleteWhitelist(DeviceContext context)
    {
      return Send("DeleteWhitelist", context.DeviceId);
    }

    /// <inheritdoc/>
    public AcsCommandResponse SynchronizeWhitelist(DeviceContext context)
    {
      return Send("SynchronizeWhitelist", context.DeviceId);
    }

    /// <inheritdoc/>
    public AcsCommandResponse ConfigureSimonsVossReader(DeviceContext context)
    {
      return Send("ConfigureSimonsVossReader", context.DeviceId);
    }

    /// <inheritdoc/>
    public AcsCommandResponse GrantAccess(GrantAccessContext context)
    {
      return Send("GrantAccess", context.DeviceId, context.Direction, context.Mode);
    }

    /// <inheritdoc/>
    public AcsCommandResponse AccessReply(AccessReplyContext context)
    {
      return Send("AccessReply", context.DeviceId, context.CardId, context.GrantAccess, context.AdditionalCheck);
    }

    /// <inheritdoc/>
    public AcsCommandResponse SetReaderParameter(SetReaderParameterContext context)
    {
      return Send("SetReaderParameter", context.DeviceId, context.ParameterType, context.Value);
    }

    /// <inheritdoc/>
    public AcsCommandResponse SetDoorParameter(SetDoorParameterContext context)
    {
      return Send("SetDoorParameter", context.DeviceId, context.ParameterType, context.Value);
    }

    /// <inheritdoc/>
    public AcsCommandResponse SetPersonArea(SetPersonAreaContext context)
    {
      return Send("SetPersonArea", context.PersonId, context.AreaId, context.IsParkingArea);
    }

    /// <inheritdoc/>
    public AcsCommandResponse SetAllPersonsArea(AreaContext context)
    {
      return Send("SetAllPersonsArea", context.AreaId, context.IsParkingArea);
    }

    /// <inheritdoc/>
    public AcsCommandResponse<AreaCounterResult> GetAreaCounter(AreaContext context)
    {
      // Counter is parsed from the master's reply, and LacOnline marks it as the master's count.
      var response = Send(count => new AreaCounterResult { AreaId = context.AreaId, Counter = int.Parse(count), LacOnline = true },
                          "GetAreaCounter", context.AreaId, context.IsParkingArea);
      // Only MasterUnreachable falls back to the database. Success and every other failure,
      // NotInitialized included, return as they are, so the database is read only while it is
      // open.
      if (response.ErrorCode != (int)AcsClientErrorCode.MasterUnreachable) {
        return response;
      }
      using (var command = new OdbcCommand("SELECT Counter FROM Areas WHERE AreaId = ?", database)) {
        command.Parameters.AddWithValue("AreaId", context.AreaId);
        object counter = command.ExecuteScalar();
        // No row, or a NULL counter, keeps the MasterUnreachable response.
        if (counter == null || counter is DBNull) {
          return response;
        }
        return Succeeded(new AreaCounterResult { AreaId = context.AreaId, Counter = Convert.ToInt32(counter), LacOnline = false });
      }
    }

    /// <inheritdoc/>
    public AcsCommandResponse<PersonAreaResult> GetPersonArea(PersonContext context)
    {
      return Send(area => new PersonAreaResult { PersonId = context.PersonId, AreaId = area },
                  "GetPersonArea", context.PersonId, context.IsParkingArea);
    }

    /// <inheritdoc/>
    public AcsCommandResponse GetDigitalInput(DeviceContext context)
    {
      // Only the exact text True gives true; False, other text and an empty value give false. The
      // declared return type is non-generic, but the object returned is AcsCommandResponse<bool>,
      // as in GetDigitalOutput.
      return Send(state => state == bool.TrueString, "GetDigitalInput", context.DeviceId);
    }

    /// <inheritdoc/>
    public AcsCommandResponse GetDigitalOutput(DeviceContext context)
    {
      return Send(state => state == bool.TrueString, "GetDigitalOutput", context.DeviceId);
    }

    /// <inheritdoc/>
    public AcsCommandResponse SetDigitalOutput(SetDigitalOutputContext context)
    {
      return Send("SetDigitalOutput", context.DeviceId, context.Set);
    }

    /// <inheritdoc/>
    public void Dispose()
    {
      // Disposing the TcpClient closes the connection and its stream under the reader and writer,
      // which are only dropped. Nulling the fields makes later commands report NotInitialized, and
      // a second Dispose does nothing more.
      master?.Dispose();
      database?.Dispose();
      master = null;
      database = null;
      reader = null;
      writer = null;
    }

    AcsCommandResponse<string> Send(params object[] fields)
    {
      // The reply value passes through unchanged, or null when the reply had none.
      return Send(value => value, fields);
    }

    /// <summary>
    /// The one path every request takes: writes the request line, reads the reply line and maps it
    /// into a response whose result is made from the reply value by <paramref name="result"/>.
    /// </summary>
    AcsCommandResponse<T> Send<T>(Func<string, T> result, params object[] fields)
    {
      // Stays NotInitialized when there is no writer, that is, before Initialize or after Dispose.
      AcsClientErrorCode errorCode = AcsClientErrorCode.NotInitialized;
      if (writer != null) {
        try {
          // Fields are joined with tabs as text: bools as True or False, enums by name, and null
          // as an empty field.
          writer.WriteLine(string.Join("\t", fields));
          // A closed connection gives null here, which is turned into IOException so it counts as
          // MasterUnreachable. The line is split at the first tab only, so the value may itself
          // hold tabs.
          string[] reply = (reader.ReadLine() ?? throw new IOException()).Split('\t', 2);
          if (reply[0] == "OK") {
            // OK, a tab and 42 gives result("42"); OK alone, or OK with an empty value, gives
            // result(null). Exceptions thrown by result are not caught here and reach the caller.
            return Succeeded(result(reply.Length > 1 && reply[1].Length > 0 ? reply[1] : null));
          }
          // Any first field other than OK is a failure. A second field that names an error code,
          // such as CommandFailedMacOffline, gives that code; a missing or unknown name gives
          // CommandFailed.
          errorCode = ParseName(reply.Length > 1 ? reply[1] : null, AcsClientErrorCode.CommandFailed);
        } catch (IOException) {
          errorCode = AcsClientErrorCode.MasterUnreachable;
        }
      }
      return new AcsCommandResponse<T> { Success = false, ErrorCode = (int)errorCode, ErrorMessage = errorCode.GetMessage() };
    }

    static AcsCommandResponse<T> Succeeded<T>(T result)
    {
      // ErrorMessage is left unset on success.
      return new AcsCommandResponse<T> { Success = true, ErrorCode = (int)AcsClientErrorCode.NoError, Result = result };
    }

    /// <summary>
    /// Gives the member of <typeparamref name="TEnum"/> named by <paramref name="name"/>, or
    /// <paramref name="otherwise"/> where it names none.
    /// </summary>
    static TEnum ParseName<TEnum>(string name, TEnum otherwise) where TEnum : struct, Enum
    {
      // Enum.IsDefined with a string matches exact member names only, so a name in a different
      // case, or a number such as 1, gives otherwise.
      return name != null && Enum.IsDefined(typeof(TEnum), name) ? Enum.Parse<TEnum>(name) : otherwise;
    }
  }
}
