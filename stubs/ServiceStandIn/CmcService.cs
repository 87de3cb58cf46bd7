// Stand-in for the usage events endpoint: it keeps every event document it is posted (JSON) and
// lists them back (GET).
using System.Collections.Concurrent;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

public class CmcService
{
    public ConcurrentQueue<JsonElement> Received { get; } = new ConcurrentQueue<JsonElement>();

    public void Map(WebApplication app)
    {
        app.MapPost("/cmc", async context =>
        {
            Received.Enqueue(await JsonSerializer.DeserializeAsync<JsonElement>(context.Request.Body));
        });
        app.MapGet("/cmc", context => context.Response.WriteAsJsonAsync(Received.ToArray()));
    }
}
