// Stand-in for Prime31's JSON helper (Prime31.Json): encodes with System.Text.Json.
using System.Text.Json;

namespace Prime31
{
	public static class Json
	{
		// JSON text of the object (lists, dictionaries, strings, numbers...); null if it cannot be encoded.
		public static string jsonEncode(object obj)
		{
			try
			{
				return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType());
			}
			catch (System.Exception)
			{
				return null;
			}
		}
	}
}
