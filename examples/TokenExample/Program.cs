using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Dratavo.CloudServices.Models;

// userID must parse as an integer or int.Parse throws; ApiKey stays null without a third argument.
if (args.Length < 2)
{
	Console.Error.WriteLine("usage: TokenExample <userID> <token> [apiKey]");
	return 1;
}

// Set the token for all outgoing requests.
AuthenticationToken.Initialize(int.Parse(args[0]), args[1], args.Length > 2 ? args[2] : null);
var outgoing = AuthenticationToken.Outgoing;

// Write it as the message header, then read it back as a service would.
var serializer = new DataContractSerializer(typeof(AuthenticationToken));
var header = new MemoryStream();
serializer.WriteObject(header, outgoing);
Console.WriteLine($"Header: {Encoding.UTF8.GetString(header.ToArray())}");
// Rewind, because WriteObject leaves the stream at its end.
header.Position = 0;
var received = (AuthenticationToken)serializer.ReadObject(header);
Console.WriteLine($"Read back: UserID={received.UserID} Token={received.Token} ApiKey={received.ApiKey}");

// Take the token of an incoming request and give it its validity window.
var incoming = AuthenticationToken.FromHeaders(received.UserID);
Console.WriteLine($"FromHeaders: UserID={incoming.UserID}");
incoming.IssuedTimestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
// ValidThrough follows IssuedTimestamp, and the tests expect it 300000 ms later.
Console.WriteLine($"Issued: {incoming.IssuedTimestamp} ValidThrough: {incoming.ValidThrough} (+{incoming.ValidThrough - incoming.IssuedTimestamp} ms)");

// Map the result codes a validation query returns to their names.
for (var code = 0; code <= (int)AuthenticationStatus.ExpiredSession; code++)
{
	// This assumes codes run from 0 without gaps; an undefined code prints as a number.
	Console.WriteLine($"Status {code}: {(AuthenticationStatus)code}");
}

return 0;
