namespace Dratavo.CloudServices.Models
{
	/// <summary>
	/// Represents the result of an authentication token validation query.
	/// </summary>
	public enum AuthenticationStatus
	{
		/// <summary>
		/// The query was unsuccessful in determining the validity of the token.
		/// </summary>
		Unsuccessful = 0,

		/// <summary>
		/// The query was successful and the token represents a valid session.
		/// </summary>
		Success = 1,

		/// <summary>
		/// The query was successful, but the token did not represent a valid session.
		/// </summary>
		InvalidSession = 2,

		/// <summary>
		/// The query was successful, but the token or associated key did not have sufficient access priveleges for the requested operation.
		/// </summary>
		InsufficientAccessLevel = 3,

		/// <summary>
		/// The query was successful, but the specified API key was invalid.
		/// </summary>
		InvalidApiKey = 4,

		/// <summary>
		/// The query was successful, but the token represents an expired session.
		/// </summary>
		ExpiredSession = 5,
	}
}
