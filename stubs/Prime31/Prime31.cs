// Stand-in for Prime31's JSON helpers, handing on to System.Text.Json. An object's values are
// JsonElements, whose ToString gives a string's text or a nested object's JSON.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace Prime31
{
	public static class JsonExtensions
	{
		public static string toJson(this IDictionary obj) { return JsonSerializer.Serialize(obj); }
		public static Dictionary<string, object> dictionaryFromJson(this string json) { return JsonSerializer.Deserialize<Dictionary<string, object>>(json); }
	}
}

namespace P31RestKit
{
	internal static class Namespace { }
}
