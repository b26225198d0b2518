/*
 * An exception carrying only a message, derived from RestApiException.
 */
namespace Brabebex.Connector.Client.Model
{
	public class IncompatibleServerVersion : RestApiException
	{
		public IncompatibleServerVersion (string message) : base(message)
		{
		}
	}
}
