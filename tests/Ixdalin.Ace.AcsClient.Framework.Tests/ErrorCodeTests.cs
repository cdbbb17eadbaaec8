/*
 * Tests the error-code enum's message lookup: each declared value gets a non-empty message, no
 * message repeats, and the value 99 gets the same message as Unknown.
 */
using System;
using System.Linq;
using Ixdalin.Ace.AcsClient.Framework.Exceptions;
using Xunit;

namespace Ixdalin.Ace.AcsClient.Framework.Tests {
  public class ErrorCodeTests {
    [Fact]
    public void EveryMemberHasItsOwnMessageAndOtherValuesTheUnknownOne()
    {
      var messages = Enum.GetValues<AcsClientErrorCode>().Select(code => code.GetMessage()).ToList();
      Assert.All(messages, message => Assert.False(string.IsNullOrEmpty(message)));
      // Distinct drops repeated messages, so equal counts mean no two declared values share a
      // message.
      Assert.Equal(messages.Count, messages.Distinct().Count());
      Assert.Equal(AcsClientErrorCode.Unknown.GetMessage(), ((AcsClientErrorCode)99).GetMessage());
    }
  }
}
