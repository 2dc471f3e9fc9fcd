// Stand-in for the MiniJSON plug-in (the old Unify-wiki API): real JSON through System.Text.Json, as Hashtable / ArrayList / string / double / bool / null.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class MiniJSON
{
	static readonly JsonSerializerOptions _stringOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	/// <summary>Parses the JSON text; objects become Hashtables, arrays ArrayLists, numbers doubles. Null for invalid JSON.</summary>
	public static object jsonDecode(string json)
	{
		if (json == null)
			return null;
		try
		{
			using (JsonDocument document = JsonDocument.Parse(json))
				return Convert(document.RootElement);
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object Convert(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty property in element.EnumerateObject())
					table[property.Name] = Convert(property.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in element.EnumerateArray())
					list.Add(Convert(item));
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}

	/// <summary>Writes dictionaries, lists, strings, numbers, bools and null as JSON text.</summary>
	public static string jsonEncode(object json)
	{
		StringBuilder builder = new StringBuilder();
		Write(builder, json);
		return builder.ToString();
	}

	static void Write(StringBuilder builder, object value)
	{
		if (value == null)
		{
			builder.Append("null");
		}
		else if (value is string || value is char)
		{
			builder.Append(Quote(value.ToString()));
		}
		else if (value is bool)
		{
			builder.Append((bool)value ? "true" : "false");
		}
		else if (value is IDictionary)
		{
			builder.Append('{');
			bool first = true;
			foreach (DictionaryEntry entry in (IDictionary)value)
			{
				if (!first)
					builder.Append(',');
				first = false;
				builder.Append(Quote(entry.Key.ToString()));
				builder.Append(':');
				Write(builder, entry.Value);
			}
			builder.Append('}');
		}
		else if (value is IList)
		{
			builder.Append('[');
			bool first = true;
			foreach (object item in (IList)value)
			{
				if (!first)
					builder.Append(',');
				first = false;
				Write(builder, item);
			}
			builder.Append(']');
		}
		else if (value is float)
		{
			float f = (float)value;
			builder.Append(float.IsNaN(f) || float.IsInfinity(f) ? "null" : f.ToString("R", CultureInfo.InvariantCulture));
		}
		else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
			|| value is long || value is ulong || value is double || value is decimal)
		{
			double number = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
			builder.Append(double.IsNaN(number) || double.IsInfinity(number) ? "null" : number.ToString("R", CultureInfo.InvariantCulture));
		}
		else
		{
			// Other values (enums, dates, ...) are written as their text.
			builder.Append(Quote(value.ToString()));
		}
	}

	static string Quote(string text)
	{
		return JsonSerializer.Serialize(text, _stringOptions);
	}
}
