using System;
using System.Runtime.Serialization;

namespace Dratavo.CloudServices.Models
{
	/// <summary>
	/// A data contract for the service authentication token.
	/// </summary>
	[DataContract(Namespace = HeaderNamespace)]
	public sealed class AuthenticationToken
	{
		/// <summary>
		/// The name of the header that carries the authentication token.
		/// </summary>
		public const string HeaderName = "AuthenticationToken";

		/// <summary>
		/// The namespace uri of the header.
		/// </summary>
		public const string HeaderNamespace = "urn:Dratavo.FriendsService:v1";

		/// <summary>
		/// The name of the HTTP header that carries the authentication token.
		/// </summary>
		public const string HttpHeaderName = "AuthenticationToken";

		/// <summary>
		/// The legacy name of the HTTP header that carries the authentication token.
		/// </summary>
		public const string LegacyHttpHeaderName = "X-Auth-Token";

		/// <summary>
		/// The name of the HTTP cookie that is searched for containing an authentication token.
		/// </summary>
		public const string HttpCookieName = "DratavoAuthToken";

		/// <summary>
		/// Initializes a new instance of the <see cref="AuthenticationToken"/> class.
		/// </summary>
		public AuthenticationToken()
		{
		}

		/// <summary>
		/// Gets or sets the user id asserted by this token.
		/// </summary>
		[DataMember]
		public int UserID { get; set; }

		/// <summary>
		/// Gets or sets the actual token string.
		/// </summary>
		[DataMember]
		public string Token { get; set; }

		/// <summary>
		/// Gets or sets the username of the user this token represents.
		/// </summary>
		public string Username { get; set; }

		/// <summary>
		/// Gets or sets the email of the user this token represents.
		/// </summary>
		public string Email { get; set; }

		/// <summary>
		/// Gets or sets the API key used to authenticate this user (may be null).
		/// </summary>
		[DataMember]
		public string ApiKey { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this token represents a premium user.
		/// </summary>
		public bool HasPremium { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this token represents an anonymous user.
		/// </summary>
		public bool IsAnonymous { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this token is not valid.
		/// </summary>
		public bool IsInvalid { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this token was in an API request.
		/// </summary>
		public bool IsApiRequest { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this token was stored in a cookie.
		/// </summary>
		public bool IsFromCookie { get; set; }

		/// <summary>
		/// Gets or sets the timestamp of when this authentication token was issued.
		/// Once set, calculates the valid through timestamp based on a predefined grace period.
		/// </summary>
		public long IssuedTimestamp
		{
			get { return _issuedTimestamp; }
			set
			{
				_issuedTimestamp = value;
				// ValidThrough is only set here, so it stays 0 until IssuedTimestamp is assigned.
				// The value must be in milliseconds: issued at 1,000,000 gives ValidThrough
				// 1,300,000.
				ValidThrough = value + (long)TokenGracePeriod.TotalMilliseconds;
			}
		}

		/// <summary>
		/// Gets the timestamp of when this token is valid through.
		/// This is calculated as a number of milliseconds to allow for a grace period
		/// from the moment the token was issued to better reflect the true state of the user.
		/// </summary>
		public long ValidThrough { get; private set; }

		/// <summary>
		/// Creates an <see cref="AuthenticationToken" /> for the specified user id.
		/// </summary>
		/// <param name="userID">The user id to place in the token.</param>
		public static AuthenticationToken FromHeaders(int userID)
		{
			// Only UserID is filled; Token and ApiKey are null and ValidThrough is 0.
			return new AuthenticationToken
			{
				UserID = userID,
			};
		}

		/// <summary>
		/// Initializes the <see cref="AuthenticationToken"/> to use the specified user id and
		/// token string for all outgoing requests.
		/// </summary>
		/// <param name="userID">The user id to use for all outgoing requests.</param>
		/// <param name="token">The token string to use for all outgoing requests.</param>
		/// <param name="apiKey">The API key to use for all outgoing requests.</param>
		/// <remarks>
		/// Only one user token may be active at a time. Calling this method will eliminate
		/// the previous token if it was set.
		/// </remarks>
		public static void Initialize(int userID, string token, string apiKey = null)
		{
			// A new instance replaces the old one rather than changing it, so a reference obtained
			// earlier from Outgoing keeps the previous values. IssuedTimestamp is not set, so
			// ValidThrough stays 0.
			_outgoing = new AuthenticationToken
			{
				UserID = userID,
				Token = token,
				ApiKey = apiKey,
			};
		}

		/// <summary>
		/// Gets or sets the outgoing token.
		/// </summary>
		public static AuthenticationToken Outgoing
		{
			get { return _outgoing; }
			// Accepts null, after which Outgoing returns null.
			set { _outgoing = value; }
		}

		private long _issuedTimestamp;

		/// <summary>
		/// A single value shared by every caller in the process. Initialize and the Outgoing setter
		/// both overwrite it, the last write wins, and it is null until one of them runs.
		/// </summary>
		private static AuthenticationToken _outgoing;

		/// <summary>
		/// Five minutes, added as 300,000 milliseconds to each issued timestamp.
		/// </summary>
		private static readonly TimeSpan TokenGracePeriod = TimeSpan.FromMinutes(5);
	}
}
