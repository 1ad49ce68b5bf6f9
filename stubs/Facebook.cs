// Stand-in for the Facebook SDK, with no network: each call prints what it would send and answers
// its callback at once from its own arguments.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST
	}

	public delegate void FacebookDelegate(FBResult result);
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>
		/// Objects come back as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;.
		/// </summary>
		public static object Deserialize(string json)
		{
			using (var document = JsonDocument.Parse(json))
			{
				return Value(document.RootElement);
			}
		}

		static object Value(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					return element.EnumerateObject().ToDictionary(p => p.Name, p => Value(p.Value));
				case JsonValueKind.Array:
					return element.EnumerateArray().Select(Value).ToList();
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					return element.TryGetInt64(out var whole) ? whole : element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}

public class FBResult
{
	public FBResult(string text, Texture texture)
	{
		Text = text;
		Texture = texture;
	}

	public string Text { get; }

	public Texture Texture { get; }
}

public static class Util
{
	public static string GetPictureURL(string facebookID, int width, int height)
	{
		return facebookID + "/picture?width=" + width + "&height=" + height;
	}
}

public static class FB
{
	static int lastId;

	/// <summary>
	/// A picture GET answers a blank texture of the size asked; a POST answers a new id.
	/// </summary>
	public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback, WWWForm form = null)
	{
		Debug.Log("Facebook " + method + " " + query + (form == null ? "" : " " + form));
		var size = Regex.Match(query, @"picture\?width=(\d+)&height=(\d+)");
		if (method == Facebook.HttpMethod.POST)
		{
			callback(new FBResult(JsonSerializer.Serialize(new { id = (++lastId).ToString() }), null));
		}
		else if (size.Success)
		{
			callback(new FBResult("", new Texture2D(int.Parse(size.Groups[1].Value), int.Parse(size.Groups[2].Value), TextureFormat.RGB24, false)));
		}
		else
		{
			callback(new FBResult("{}", null));
		}
	}

	public static void Feed(string to, string link, string name, string caption, string description, string picture, string media, string action, string actionLink, string reference)
	{
		Debug.Log("Facebook feed: " + string.Join(" | ", to, link, name, caption, description, picture, media, action, actionLink, reference));
	}

	/// <summary>
	/// Answers with the recipients it was given.
	/// </summary>
	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title, Facebook.FacebookDelegate callback)
	{
		Debug.Log("Facebook app request \"" + title + "\": " + message);
		callback(new FBResult(JsonSerializer.Serialize(new { request = (++lastId).ToString(), to = to ?? new string[0] }), null));
	}
}
