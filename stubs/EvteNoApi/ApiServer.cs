// Stand-in for the clinic's EvteNo API server, which can't be had here.
using System.Collections.Concurrent;
using System.Text.Json;

namespace EvteNoApi;

public static class ApiServer
{
	/// <summary>
	/// Builds the API over data.json; tests start it on a port of their own with --urls.
	/// </summary>
	public static WebApplication Create(string[] args)
	{
		var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
		if (builder.Configuration["urls"] is null)
			builder.WebHost.UseUrls("http://localhost:5080");

		var app = builder.Build();
		var data = JsonSerializer.Deserialize<ApiData>(
			File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")),
			new JsonSerializerOptions(JsonSerializerDefaults.Web))!;
		var sessions = new ConcurrentDictionary<string, User>();
		var today = DateTime.UtcNow.Date;

		User? UserOf(HttpRequest request)
		{
			var header = request.Headers.Authorization.ToString();
			return header.StartsWith("Bearer ") && sessions.TryGetValue(header["Bearer ".Length..], out var user) ? user : null;
		}

		IResult Refused(string message) => Results.Json(new { message }, statusCode: StatusCodes.Status401Unauthorized);

		app.MapPost("/api/signin", (SignIn signIn) =>
		{
			var user = data.Users.FirstOrDefault(u => u.UserName == signIn.UserName && u.Password == signIn.Password);
			if (user is null)
				return Refused("Usuario o contraseña incorrectos.");

			var token = Guid.NewGuid().ToString("N");
			sessions[token] = user;
			var centers = data.Centers.Where(c => user.Centers.Contains($"{c.Portal}/{c.Id}"));
			return Results.Json(new { accessToken = token, centers });
		});

		app.MapGet("/api/profile", (HttpRequest request) =>
			UserOf(request) is User user
				? Results.Json(new { name = user.Name, email = user.Email })
				: Refused("La sesión ha caducado."));

		app.MapGet("/api/visits", (HttpRequest request, string portal, string center, string agenda, DateTime start, DateTime end) =>
		{
			var user = UserOf(request);
			if (user is null)
				return Refused("La sesión ha caducado.");

			var visits = data.Visits
				.Where(v => v.Portal == portal && v.Center == center && v.Agenda == agenda)
				.Select(v => new
				{
					id = v.Id,
					startTime = today.AddDays(v.Day) + v.Start,
					endTime = today.AddDays(v.Day) + v.End,
					patientName = v.PatientName,
					reason = v.Reason
				})
				.Where(v => v.startTime >= start.ToUniversalTime() && v.startTime <= end.ToUniversalTime())
				.OrderBy(v => v.startTime);
			return Results.Json(visits);
		});

		return app;
	}

	record SignIn(string UserName, string Password);

	record User(string UserName, string Password, string Name, string Email, List<string> Centers);

	record Agenda(string Id, string Name);

	record Center(string Portal, string Id, string Name, Agenda Agenda);

	/// <summary>
	/// Day counts from today (UTC); Start and End are UTC times of that day.
	/// </summary>
	record Visit(string Id, string Portal, string Center, string Agenda, int Day, TimeSpan Start, TimeSpan End, string PatientName, string Reason);

	record ApiData(List<User> Users, List<Center> Centers, List<Visit> Visits);
}
