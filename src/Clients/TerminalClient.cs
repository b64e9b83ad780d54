using System;
using System.Threading;
using Clients.Configuration.Models;
using Clients.General.Extensions;
using LazyCache;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using Serilog;

namespace Clients.Configuration.Clients
{
    /// <summary>
    /// Представляет клиент для сервиса конфигурации терминала
    /// </summary>
    public class TerminalClient : ITerminalClient
    {
        private const string BaseUrl = "http://192.168.0.18:5127";
        /// <summary>
        /// Placeholder 0 is the group id and placeholder 1 is the terminal id.
        /// </summary>
        private const string TerminalPath = "api/v1/terminal_groups/{0}/terminals/{1}";
        private readonly ILogger _logger;
        private readonly IAppCache _appCache;

        public TerminalClient(
            ILogger logger,
            IAppCache appCache)
        {
            _logger = logger;
            _appCache = appCache;
        }

        public RestResponse<TerminalDTO> GetTerminal(Guid terminalGroupId, Guid terminalId)
        {
            try
            {
                // A new client is built and disposed on every call, including cache hits.
                // CONFIGURATION_SERVICE_URL, when set, takes the place of the fixed address.
                using var client = GetRestClient(
                    Environment.GetEnvironmentVariable("CONFIGURATION_SERVICE_URL") ?? BaseUrl);
                var request = new RestRequest
                {
                    Resource = string.Format(TerminalPath, terminalGroupId, terminalId),
                    Method = Method.Get
                };
                // Cached for ten minutes. The key comes from the request, so each group and
                // terminal pair is cached separately.
                return client.CachedExecute<TerminalDTO>(
                    request,
                    _logger,
                    _appCache,
                    TimeSpan.FromMinutes(10));
            }
            catch (Exception ex)
            {
                // Failures never throw to the caller. They come back as a response carrying the
                // exception and its message.
                _logger.Error(ex, "An error occurred while getting terminal: {ErrorMessage}", ex.Message);
                return new RestResponse<TerminalDTO>
                {
                    ErrorException = ex,
                    ErrorMessage = ex.Message
                };
            }
        }

        private RestClient GetRestClient(string server)
        {
            // No client timeout, so a call can wait as long as the server takes.
            var clientOptions = new RestClientOptions(server)
            {
                MaxTimeout = Timeout.Infinite
            };
            return new RestClient(clientOptions).UseNewtonsoftJson();
        }
    }
}
