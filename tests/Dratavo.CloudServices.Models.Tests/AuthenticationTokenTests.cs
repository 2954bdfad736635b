/*
 * Exercises AuthenticationToken through four paths: the static outgoing token that Initialize
 * sets, the data-contract header written for it, FromHeaders, and the validity window derived from
 * IssuedTimestamp. The header test round-trips through a single MemoryStream and rewinds it before
 * parsing it as XML and again before deserializing.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Xunit;

namespace Dratavo.CloudServices.Models.Tests
{
	public class AuthenticationTokenTests
	{
		[Fact]
		public void InitializeSetsAndReplacesOutgoingToken()
		{
			AuthenticationToken.Initialize(42, "abc123", "key-1");
			Assert.Equal((42, "abc123", "key-1"), (AuthenticationToken.Outgoing.UserID, AuthenticationToken.Outgoing.Token, AuthenticationToken.Outgoing.ApiKey));

			// Omitting the API key leaves it null rather than keeping key-1 from the previous
			// call.
			AuthenticationToken.Initialize(7, "def456");
			Assert.Equal((7, "def456", (string)null), (AuthenticationToken.Outgoing.UserID, AuthenticationToken.Outgoing.Token, AuthenticationToken.Outgoing.ApiKey));

			var token = new AuthenticationToken();
			AuthenticationToken.Outgoing = token;
			Assert.Same(token, AuthenticationToken.Outgoing);
		}

		[Fact]
		public void HeaderCarriesOnlyDataMembers()
		{
			var serializer = new DataContractSerializer(typeof(AuthenticationToken));
			var stream = new MemoryStream();
			// Every non-header property is set, so the element check below proves that they are
			// left out.
			serializer.WriteObject(stream, new AuthenticationToken { UserID = 42, Token = "abc123", ApiKey = "key-1", Username = "user", Email = "user@example.com", HasPremium = true, IsAnonymous = true, IsInvalid = true, IsApiRequest = true, IsFromCookie = true });

			stream.Position = 0;
			var header = XElement.Load(stream);
			Assert.Equal(XName.Get(AuthenticationToken.HeaderName, AuthenticationToken.HeaderNamespace), header.Name);
			// Only the three header members appear, in exactly this order; Username, Email and the
			// flags are not written.
			Assert.Equal(new[] { "ApiKey", "Token", "UserID" }, header.Elements().Select(e => e.Name.LocalName));

			stream.Position = 0;
			var received = (AuthenticationToken)serializer.ReadObject(stream);
			Assert.Equal((42, "abc123", "key-1"), (received.UserID, received.Token, received.ApiKey));
		}

		[Fact]
		public void FromHeadersGivesTokenForUser()
		{
			Assert.Equal(42, AuthenticationToken.FromHeaders(42).UserID);
		}

		[Fact]
		public void SettingIssuedTimestampMovesValidThrough()
		{
			var token = new AuthenticationToken { IssuedTimestamp = 1000 };
			// ValidThrough is IssuedTimestamp plus 300000 ms, so 1000 gives 301000.
			Assert.Equal(301000, token.ValidThrough);

			// Changing the timestamp afterwards moves the window with it: 5000 gives 305000.
			token.IssuedTimestamp = 5000;
			Assert.Equal(305000, token.ValidThrough);
		}
	}
}
