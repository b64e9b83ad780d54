/*
 * These tests run TerminalClient against an in-process HTTP listener that answers by request path,
 * holds canned terminal bodies and counts requests per path. Each test registers bodies under the
 * path for the static group and a fresh terminal id, calls GetTerminal and checks the parsed
 * configuration, the status code or how many requests reached the server. The constructor points
 * CONFIGURATION_SERVICE_URL at this instance's server before any test body runs.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Clients.Configuration.Clients;
using LazyCache;
using Serilog;
using Xunit;

namespace Clients.Configuration.Tests
{
    public class TerminalClientTests : IDisposable
    {
        /// <summary>
        /// The body wraps the settings in a "config" object, the same shape the stub service
        /// returns; the test below expects each snake_case key to come back in the matching
        /// property, for example pin_code 12 as PinCode 12.
        /// </summary>
        private const string Terminal = @"{""config"": {""plugin"": {""country"": ""RU""},
            ""sailplay"": {""pin_code"": 12}, ""mts_cashback"": {""authorization_token"": ""t""},
            ""mts_premium"": {""enabled"": true}}}";
        /// <summary>
        /// Being static, the group id is shared by all tests, so fresh terminal ids are what keep
        /// their paths apart.
        /// </summary>
        private static readonly Guid Group = Guid.NewGuid();
        private readonly LoopbackServer _server = new LoopbackServer();
        private readonly ITerminalClient _client =
            new TerminalClient(new LoggerConfiguration().CreateLogger(), new CachingService());

        public TerminalClientTests()
        {
            Environment.SetEnvironmentVariable("CONFIGURATION_SERVICE_URL", _server.Url);
        }

        public void Dispose() => _server.Dispose();

        /// <summary>
        /// Leading slash and no host, so it matches the AbsolutePath the server uses as its
        /// dictionary key.
        /// </summary>
        private static string PathOf(Guid terminal) =>
            $"/api/v1/terminal_groups/{Group}/terminals/{terminal}";

        [Fact]
        public void GetTerminal_ReadsConfigurationFromServicePath()
        {
            var terminal = Guid.NewGuid();
            _server.Terminals[PathOf(terminal)] = Terminal;

            var response = _client.GetTerminal(Group, terminal);

            Assert.True(response.IsSuccessful);
            var config = response.Data!.Config!;
            Assert.Equal("RU", config.Plugin!.Country);
            Assert.Equal(12, config.Sailplay!.PinCode);
            Assert.Equal("t", config.MtsCashback!.AuthorizationToken);
            Assert.True(config.MtsPremium!.Enabled);
        }

        [Fact]
        public void GetTerminal_AsksServerOncePerGroupAndTerminal()
        {
            var first = Guid.NewGuid();
            var second = Guid.NewGuid();
            _server.Terminals[PathOf(first)] = Terminal;
            _server.Terminals[PathOf(second)] = Terminal;

            _client.GetTerminal(Group, first);
            // This repeated pair must be served from the cache: had it reached the server, the
            // count asserted below for the first path would be 2.
            var cached = _client.GetTerminal(Group, first);
            _client.GetTerminal(Group, second);

            Assert.True(cached.IsSuccessful);
            Assert.Equal(1, _server.Hits[PathOf(first)]);
            Assert.Equal(1, _server.Hits[PathOf(second)]);
        }

        [Fact]
        public void GetTerminal_DoesNotKeepNotFound()
        {
            var terminal = Guid.NewGuid();

            // Nothing is registered yet, so the server answers 404; the body is added only after
            // this call.
            var missing = _client.GetTerminal(Group, terminal);
            _server.Terminals[PathOf(terminal)] = Terminal;
            // This only succeeds if the earlier 404 was not kept in the cache and the server is
            // asked again.
            var found = _client.GetTerminal(Group, terminal);

            Assert.False(missing.IsSuccessful);
            Assert.Equal(HttpStatusCode.NotFound, missing.StatusCode);
            Assert.True(found.IsSuccessful);
            Assert.Equal("RU", found.Data!.Config!.Plugin!.Country);
        }

        [Fact]
        public void GetTerminal_ReturnsErrorWhenServerIsAbsent()
        {
            // The port was free when probed and nothing listens on it, so the request fails to
            // connect and carries an exception instead of a status.
            Environment.SetEnvironmentVariable(
                "CONFIGURATION_SERVICE_URL", $"http://127.0.0.1:{LoopbackServer.FreePort()}");

            var response = _client.GetTerminal(Group, Guid.NewGuid());

            Assert.False(response.IsSuccessful);
            Assert.NotNull(response.ErrorException);
            Assert.NotNull(response.ErrorMessage);
        }

        // A loopback server that answers the terminals it holds by path and counts the calls.
        private sealed class LoopbackServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();

            public LoopbackServer()
            {
                // HttpListener prefixes must end with a slash.
                Url = $"http://127.0.0.1:{FreePort()}/";
                _listener.Prefixes.Add(Url);
                _listener.Start();
                Task.Run(Serve);
            }

            public string Url { get; }

            public ConcurrentDictionary<string, string> Terminals { get; } = new();

            public ConcurrentDictionary<string, int> Hits { get; } = new();

            public static int FreePort()
            {
                // Binding to port 0 lets the system choose an unused port; stopping the probe
                // releases it for the caller.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                var port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                return port;
            }

            public void Dispose() => _listener.Close();

            private async Task Serve()
            {
                while (_listener.IsListening)
                {
                    var context = await _listener.GetContextAsync();
                    var path = context.Request.Url!.AbsolutePath;
                    // Counted before the lookup, so requests that get 404 are counted too.
                    Hits.AddOrUpdate(path, 1, (_, count) => count + 1);
                    var found = Terminals.TryGetValue(path, out var body);
                    context.Response.StatusCode = found ? 200 : 404;
                    context.Response.ContentType = "application/json";
                    // A missing body is written as an empty one, so a 404 has no content.
                    await context.Response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes(body ?? ""));
                    context.Response.Close();
                }
            }
        }
    }
}
