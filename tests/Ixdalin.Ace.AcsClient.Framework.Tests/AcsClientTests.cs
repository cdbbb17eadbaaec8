using System.Net;
using System.Net.Sockets;
using Ixdalin.Ace.AcsClient.Framework.Exceptions;
using Xunit;

namespace Ixdalin.Ace.AcsClient.Framework.Tests {
  public class AcsClientTests : ClientTest
  {
    /// <summary>
    /// The exception's message must be the code's own message, which the AcsClientException
    /// constructor passes on.
    /// </summary>
    static void AssertInitializeFails(AcsClientErrorCode errorCode, AcsClientOptions options)
    {
      using (var client = new AcsClient()) {
        var exception = Assert.Throws<AcsClientException>(() => client.Initialize(options));
        Assert.Equal(errorCode, exception.ErrorCode);
        Assert.Equal(errorCode.GetMessage(), exception.Message);
      }
    }

    [Fact]
    public void InitializeLogsIntoTheMaster()
    {
      // The fixture has already initialized Client, so the login is the last line the master
      // logged.
      Assert.Equal("Login\toperator\tWS1\tMAC1", LastRequest);
      Assert.True(Client.ColdStartMac().Success);
    }

    [Fact]
    public void InitializeFailuresGiveTheirCodes()
    {
      AssertInitializeFails(AcsClientErrorCode.InitializationFailed, null);
      var options = Options();
      options.MasterAddress = null;
      AssertInitializeFails(AcsClientErrorCode.InitializationFailed, options);
      options = Options();
      // On Windows, a registry value could take the place of the missing connection string.
      options.DbConnection = null;
      AssertInitializeFails(AcsClientErrorCode.InitializationFailed, options);

      options = Options();
      options.DbConnection = "Data Source=localhost;Initial Catalog=/nonexistent/folder/acs.db";
      AssertInitializeFails(AcsClientErrorCode.DatabaseUnreachable, options);

      // Taking a free port and then stopping its listener leaves a port that refuses connections.
      var unused = new TcpListener(IPAddress.Loopback, 0);
      unused.Start();
      options = Options();
      options.MasterAddress = "127.0.0.1:" + ((IPEndPoint)unused.LocalEndpoint).Port;
      unused.Stop();
      AssertInitializeFails(AcsClientErrorCode.MasterUnreachable, options);
    }

    [Fact]
    public void CommandsBeforeInitializeAndAfterDisposeAreNotInitialized()
    {
      using (var client = new AcsClient()) {
        AssertFails(AcsClientErrorCode.NotInitialized, client.SwitchMac());
      }
      Client.Dispose();
      AssertFails(AcsClientErrorCode.NotInitialized, Client.GetMacState());
    }

    [Fact]
    public void ConvertDBStringTurnsOleDbIntoOdbc()
    {
      var client = new AcsClient();
      // The bare client has no options, so no driver is put in front. Keys match in any case,
      // Provider is dropped and Timeout passes through.
      Assert.Equal(@"Trusted_Connection=Yes;Server=(localdb)\ProjectsV12;Database=ElrevexDB;Timeout=5",
                   client.ConvertDBString(@"trusted_connection=True;data source=(localdb)\ProjectsV12;initial catalog=ElrevexDB;provider=SQLOLEDB;Timeout=5"));
      Assert.Equal("Driver={SQLite3};UID=acs;PWD=secret",
                   client.ConvertDBString("Driver={SQLite3};User ID=acs;Password=secret"));
      // Client was initialized with DbDriver, which replaces the string's own Driver and goes
      // first.
      Assert.Equal("Driver=SQLite3;Server=localhost;Database=/tmp/acs.db",
                   Client.ConvertDBString("Driver={Other};Data Source=localhost;Initial Catalog=/tmp/acs.db;Provider=SQLOLEDB"));
    }
  }
}
