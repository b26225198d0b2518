/*
 * Hands out a new RestSharpClient on each request, passing it the API and upload hosts fixed when
 * the factory was built.
 */
using Brabebex.Connector.Client.Model;

namespace Brabebex.Connector.Client.ServiceStack
{
    public class RestSharpClientFactory : IRestApiFactory
    {
        private readonly string _apiHost;
        private readonly string _uploadHost;

        public RestSharpClientFactory(string apiHost, string uploadHost)
        {
            _apiHost = apiHost;
            _uploadHost = uploadHost;
        }

        public IRestApi CreateRestApi()
        {
            // No client is cached, so callers never share an instance.
            return new RestSharpClient(_apiHost, _uploadHost);
        }
    }
}
