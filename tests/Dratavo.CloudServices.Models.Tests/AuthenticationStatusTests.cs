/*
 * Pins the numeric codes of AuthenticationStatus to their names, so validation results keep
 * meaning the same statuses.
 */
using System;
using Xunit;

namespace Dratavo.CloudServices.Models.Tests
{
	public class AuthenticationStatusTests
	{
		[Fact]
		public void CodesMapToTheirNames()
		{
			var names = new[] { "Unsuccessful", "Success", "InvalidSession", "InsufficientAccessLevel", "InvalidApiKey", "ExpiredSession" };
			// GetNames lists names by value, so any reordering of the enum fails here.
			Assert.Equal(names, Enum.GetNames<AuthenticationStatus>());
			for (var code = 0; code < names.Length; code++)
			{
				Assert.Equal(names[code], ((AuthenticationStatus)code).ToString());
			}
		}
	}
}
