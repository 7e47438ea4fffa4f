// Stand-in for LitJson (JsonData, JsonMapper), handing on to Newtonsoft.Json.
namespace LitJson { public class JsonData { } }
