using System;
using Clients.Configuration.Clients;
using LazyCache;
using Newtonsoft.Json;
using Serilog;

// Prints the configuration of each terminal asked as a pair of arguments: group id, terminal id.
ITerminalClient client = new TerminalClient(
    new LoggerConfiguration().WriteTo.Console().CreateLogger(),
    new CachingService());
for (var i = 0; i + 1 < args.Length; i += 2)
{
    var response = client.GetTerminal(Guid.Parse(args[i]), Guid.Parse(args[i + 1]));
    Console.WriteLine(response.IsSuccessful
        ? JsonConvert.SerializeObject(response.Data, Formatting.Indented)
        : $"{args[i]} {args[i + 1]}: {(int)response.StatusCode} {response.ErrorException?.Message}");
}
