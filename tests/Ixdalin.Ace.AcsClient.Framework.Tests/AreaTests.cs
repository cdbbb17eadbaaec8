using Ixdalin.Ace.AcsClient.Framework.Exceptions;
using Ixdalin.Ace.AcsClient.Framework.Requests;
using Xunit;

namespace Ixdalin.Ace.AcsClient.Framework.Tests {
  public class AreaTests : ClientTest
  {
    void SetPersonArea(string personId, string areaId, bool isParkingArea = false)
    {
      var context = new SetPersonAreaContext { PersonId = personId, AreaId = areaId, IsParkingArea = isParkingArea };
      Assert.True(Client.SetPersonArea(context).Success);
    }

    string PersonArea(string personId, bool isParkingArea = false)
    {
      var response = Client.GetPersonArea(new PersonContext { PersonId = personId, IsParkingArea = isParkingArea });
      Assert.Equal(personId, response.Result.PersonId);
      return response.Result.AreaId;
    }

    /// <summary>
    /// Requires LacOnline, that is, a counter given by the master rather than read from the
    /// database.
    /// </summary>
    int Counter(string areaId, bool isParkingArea = false)
    {
      var response = Client.GetAreaCounter(new AreaContext { AreaId = areaId, IsParkingArea = isParkingArea });
      Assert.True(response.Result.LacOnline);
      Assert.Equal(areaId, response.Result.AreaId);
      return response.Result.Counter;
    }

    [Fact]
    public void PersonsSetIntoAnAreaAreCounted()
    {
      SetPersonArea("P1", "Lobby");
      SetPersonArea("P2", "Lobby");
      // IsParkingArea, left false, goes out as the last field: False.
      Assert.Equal("SetPersonArea\tP2\tLobby\tFalse", LastRequest);
      Assert.Equal("Lobby", PersonArea("P1"));
      Assert.Equal(2, Counter("Lobby"));
    }

    [Fact]
    public void SetAllPersonsAreaMovesTheAreaAndItsDescendantsToTheParent()
    {
      SetPersonArea("P1", "Lobby");
      SetPersonArea("P2", "Desk");
      // In the fixture's tree, Desk lies within Lobby within Building, so P1 in Lobby and P2 in
      // Desk both move to Lobby's parent.
      Assert.True(Client.SetAllPersonsArea(new AreaContext { AreaId = "Lobby" }).Success);
      Assert.Equal("Building", PersonArea("P1"));
      Assert.Equal("Building", PersonArea("P2"));
      Assert.Equal(2, Counter("Building"));

      // Building has no parent in that tree, which the master answers as invalid parameters.
      AssertFails(AcsClientErrorCode.CommandFailedParametersInvalid, Client.SetAllPersonsArea(new AreaContext { AreaId = "Building" }));
    }

    [Fact]
    public void TheParkingAreaIsKeptApart()
    {
      SetPersonArea("P1", "Lobby");
      SetPersonArea("P1", "Garage", true);
      Assert.Equal("Lobby", PersonArea("P1"));
      Assert.Equal("Garage", PersonArea("P1", true));
      Assert.Equal(0, Counter("Garage"));
      Assert.Equal(1, Counter("Garage", true));
    }

    [Fact]
    public void WithTheMasterStoppedTheCounterComesFromTheDatabase()
    {
      // Inserts an Areas row with counter 7. Once the master is stopped, the request ends in
      // MasterUnreachable and the client reads this row instead.
      Execute("INSERT INTO Areas VALUES (?, ?)", "Lobby", 7);
      Master.Dispose();
      var response = Client.GetAreaCounter(new AreaContext { AreaId = "Lobby" });
      Assert.True(response.Success);
      Assert.Equal(7, response.Result.Counter);
      Assert.False(response.Result.LacOnline);
    }
  }
}
