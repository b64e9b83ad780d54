// Stand-in for the terminal configuration service: serves the terminals held in terminals.json
// (group id, then terminal id, then the configuration) and answers 404 for a pair it does not hold.
using System.Text.Json.Nodes;

var app = WebApplication.Create(args);
var terminals = JsonNode.Parse(File.ReadAllText(Path.Combine(app.Environment.ContentRootPath, "terminals.json")))!;
app.MapGet("api/v1/terminal_groups/{group}/terminals/{terminal}", (Guid group, Guid terminal) =>
{
    app.Logger.LogInformation("Asked for terminal {Terminal} of group {Group}", terminal, group);
    return terminals[group.ToString()]?[terminal.ToString()] is JsonNode config
        ? Results.Json(new { config })
        : Results.NotFound();
});
app.Run("http://127.0.0.1:5127");
