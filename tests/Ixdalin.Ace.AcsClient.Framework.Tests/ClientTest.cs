using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using Ixdalin.Ace.AcsClient.Framework.Exceptions;
using Ixdalin.Ace.AcsClient.Framework.Responses;
using Stubs;
using Xunit;

namespace Ixdalin.Ace.AcsClient.Framework.Tests {
  /// <summary>
  /// Starts the stand-in master (MAC1, area Desk within Lobby within Building, input IN1) on a free port, makes
  /// a temporary SQLite3 database from Schema.sql, and initializes an AcsClient against both.
  /// </summary>
  public abstract class ClientTest : IDisposable
  {
    protected readonly StringWriter Log = new StringWriter();
    protected readonly MasterController Master;
    protected readonly AcsClient Client = new AcsClient();
    /// <summary>
    /// A new Guid per instance keeps each test's database file apart.
    /// </summary>
    readonly string databasePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
    readonly int port;

    protected ClientTest()
    {
      Master = new MasterController("MAC1", new Dictionary<string, string> { ["Desk"] = "Lobby", ["Lobby"] = "Building" }, new[] { "IN1" }, Log);
      port = Master.Start(0);
      string schema = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Database", "Schema.sql"));
      // Empty pieces, such as the one after the last semicolon, are skipped.
      foreach (string statement in schema.Split(';').Where(statement => statement.Trim().Length > 0)) {
        Execute(statement);
      }
      Client.Initialize(Options());
    }

    /// <summary>
    /// Returns fresh options on each call, so a test can change one without touching the fixture's.
    /// </summary>
    protected AcsClientOptions Options()
    {
      return new AcsClientOptions {
        MasterAddress = "127.0.0.1:" + port,
        UserName = "operator",
        WorkstationName = "WS1",
        DbConnection = $"Data Source=localhost;Initial Catalog={databasePath};Provider=SQLOLEDB",
        DbDriver = "Driver=SQLite3",
        MacId = "MAC1"
      };
    }

    /// <summary>
    /// Opens its own ODBC connection with the SQLite3 driver, not through ConvertDBString. ODBC
    /// binds the values to the ? marks by position, so the shared parameter name does not matter.
    /// </summary>
    protected void Execute(string sql, params object[] values)
    {
      using (var connection = new OdbcConnection("Driver=SQLite3;Database=" + databasePath))
      using (var command = new OdbcCommand(sql, connection)) {
        connection.Open();
        foreach (object value in values) {
          command.Parameters.AddWithValue("value", value);
        }
        command.ExecuteNonQuery();
      }
    }

    protected static void AssertFails(AcsClientErrorCode errorCode, AcsCommandResponse response)
    {
      Assert.False(response.Success);
      Assert.Equal((int)errorCode, response.ErrorCode);
      Assert.Equal(errorCode.GetMessage(), response.ErrorMessage);
    }

    /// <summary>
    /// The last request line the stand-in master got.
    /// </summary>
    protected string LastRequest => Log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Last();

    public void Dispose()
    {
      // The client goes first, so its connection to the master and its database connection are
      // closed before the master stops and the file is deleted.
      Client.Dispose();
      Master.Dispose();
      File.Delete(databasePath);
    }
  }
}
