using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using EvteNo.Core.Helpers;

namespace EvteNo.Core.Services.Base;

/// <summary>
/// Sends the data services' requests to the EvteNo API and reads their JSON answers.
/// </summary>
public class RequestProvider
{
	static readonly HttpClient Client = new();
	static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);

	public async Task<T> GetAsync<T>(string path, string token)
	{
		using var request = new HttpRequestMessage(HttpMethod.Get, new Uri(new Uri(GlobalSettings.BaseAddress), path));
		return await SendAsync<T>(request, token);
	}

	public async Task<T> PostAsync<T>(string path, object data)
	{
		using var request = new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(GlobalSettings.BaseAddress), path))
		{
			Content = JsonContent.Create(data, options: JsonOptions)
		};
		return await SendAsync<T>(request, null);
	}

	/// <summary>
	/// A request that carried a token and is answered 401 means the session is over: Logout is
	/// published before the error is thrown.
	/// </summary>
	static async Task<T> SendAsync<T>(HttpRequestMessage request, string token)
	{
		if (!string.IsNullOrEmpty(token))
			request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

		using var response = await Client.SendAsync(request);
		if (response.IsSuccessStatusCode)
			return await response.Content.ReadFromJsonAsync<T>(JsonOptions);

		var message = await ReadMessageAsync(response);
		if (response.StatusCode == HttpStatusCode.Unauthorized && !string.IsNullOrEmpty(token))
			AppMessenger.PublishLogout(message);

		throw new ServiceAppException(message);
	}

	static async Task<string> ReadMessageAsync(HttpResponseMessage response)
	{
		try
		{
			var error = await response.Content.ReadFromJsonAsync<JsonElement>(JsonOptions);
			if (error.TryGetProperty("message", out var message))
				return message.GetString();
		}
		catch (JsonException)
		{
		}
		return $"{(int)response.StatusCode} {response.ReasonPhrase}";
	}
}
