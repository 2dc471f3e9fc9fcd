// Stand-in for the game's web server (SettingsManager.endpoint): the salt, the account check that
// always refuses, and the statistics sessions, kept in memory. Start: dotnet run -- --urls URL
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text.Json;

var app = WebApplication.Create(args);
var sessions = new ConcurrentQueue<JsonElement>();

// The game sends every verb as GET or POST and names the real one in X-HTTP-Method-Override.
app.UseHttpMethodOverride(new HttpMethodOverrideOptions { FormFieldName = null });

// An error object as the game's ErrorVO reads it.
IResult Error(string message, int status) =>
	Results.Json(new { explicitType = "nl.boon.general.model.ErrorVO", message }, statusCode: status);

app.MapPost("/security/salt", (JsonElement body) =>
	body.ValueKind == JsonValueKind.Object && body.TryGetProperty("username", out JsonElement u) && u.GetString() is { Length: > 0 } username
		? Results.Json(new { id = 1, username, salt = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant() })
		: Error("No username given", 200));

// Unlocking is an account check: it stays in force and nothing passes it here.
app.MapGet("/api/users/{id}", (string id) => Error("Access denied", 403));
app.MapPost("/api/users/{id}/devices", (string id) => Error("Access denied", 403));

app.MapPost("/statistics/sessions", (JsonElement body) =>
{
	if (body.ValueKind != JsonValueKind.Object || !body.TryGetProperty("explicitType", out _))
		return Results.Json(false);
	sessions.Enqueue(body.Clone());
	return Results.Json(true);
});
app.MapGet("/statistics/sessions", () => Results.Json(sessions.ToArray()));

app.Run();
