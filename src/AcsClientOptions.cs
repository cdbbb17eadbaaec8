namespace Ixdalin.Ace.AcsClient.Framework {
  /// <summary>
  /// Encapsulates all options used to initialize the ACS client library.
  /// </summary>
  public class AcsClientOptions
  {
    /// <summary>
    /// The LAC address of the ACS master.
    /// </summary>
    public string MasterAddress { get; set; }

    /// <summary>
    /// The ACS account username.
    /// </summary>
    public string UserName { get; set; }

    /// <summary>
    /// The ACS workstation name, which was originally defined with Configuration Client
    /// and needs to match the network name of the machine the application is running on.
    /// </summary>
    public string WorkstationName { get; set; }

    /// <summary>
    /// The ACS database connection string. This is optional.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The string needs to be in the format required by the ACS database. Here's an example:
    /// </para>
    /// Trusted_Connection=True;data source=(localdb)\\ProjectsV12;initial catalog=ElrevexDB;provider=SQLOLEDB
    /// <para>
    /// This parameter is optional. If no string is provided, an attempt will be made to retrieve
    /// the configured connection string from the Registry. For this an it is required that:
    /// <list type="">
    /// <item>
    /// The caller has the required security permissions to read Registry keys.
    /// </item>
    /// <item>
    /// The application is running on or connecting to an ACE server. If this is not the case, the .NET Framework
    /// redirects the call to the WOW64 node of the Registry.
    /// </item>
    /// </list>
    /// </para>
    /// </remarks>
    public string DbConnection { get; set; }

    /// <summary>
    /// The ACS database driver. This is optional. If it is not provided, the driver will be obtained from
    /// the connection string. Otherwise, this value gets added to the connection string.
    /// </summary>
    /// Example:
    /// Driver={ODBC Driver 13 for SQL Server}
    public string DbDriver { get; set; }

    /// <summary>
    /// TThe ACS MAC Id that is used to sync devices and events of that MAC.
    /// </summary>
    public string MacId { get; set; }
  }
}
