// Stand-in for SimpleJSON, which no package serves: reads JSON with System.Text.Json. A missing key
// reads as 0, or null as a string.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON {

	public static class JSON {
		public static JSONNode Parse(string text){
			return new JSONNode(JsonDocument.Parse(text).RootElement);
		}
	}

	public class JSONNode {
		string value;
		JsonElement element;

		public JSONNode(JsonElement element){
			this.element = element;
			if(element.ValueKind == JsonValueKind.String){
				value = element.GetString();
			}else if(element.ValueKind != JsonValueKind.Undefined){
				value = element.GetRawText();
			}
		}

		public JSONNode this[string key]{
			get{
				JsonElement child;
				if(element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out child)){
					return new JSONNode(child);
				}
				return new JSONNode(default(JsonElement));
			}
		}

		public float AsFloat{
			get{
				float number;
				float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
				return number;
			}
		}

		public int AsInt { get { return (int)AsFloat; } }

		public static implicit operator string(JSONNode node){
			return node.value;
		}
	}
}
