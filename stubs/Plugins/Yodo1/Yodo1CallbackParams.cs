// Stand-in for the Yodo1 SDK (Yodo1SDK.Yodo1CallbackParams): reads the `what` code of a native answer such as {"what":1}.
using System.Text.Json;

namespace Yodo1SDK
{
	public class Yodo1CallbackParams
	{
		public int what = -1;

		// The answer is a JSON object; `what` stays -1 when it is missing or the text is not JSON.
		public void ParseFromString(string s)
		{
			what = -1;
			if (string.IsNullOrEmpty(s)) return;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(s))
				{
					JsonElement element;
					int value;
					if (doc.RootElement.ValueKind == JsonValueKind.Object
						&& doc.RootElement.TryGetProperty("what", out element)
						&& element.ValueKind == JsonValueKind.Number
						&& element.TryGetInt32(out value))
					{
						what = value;
					}
				}
			}
			catch (JsonException)
			{
			}
		}
	}
}
