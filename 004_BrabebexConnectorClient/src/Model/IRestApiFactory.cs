/*
 * Produces IRestApi instances, the remote API that the user clients call.
 */
namespace Brabebex.Connector.Client.Model
{
    public interface IRestApiFactory
    {
        IRestApi CreateRestApi();
    }
}
