// Stand-in for LitJson: JsonData (a JSON value tree) and JsonMapper, handing the text work on to Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public enum JsonType { None, Object, Array, String, Int, Long, Double, Boolean }

    public class JsonData : IEnumerable
    {
        JsonType type;
        object value;
        Dictionary<string, JsonData> obj;
        List<JsonData> list;

        public JsonData() { }
        JsonData(JsonType type, object value) { this.type = type; this.value = value; }

        public JsonData this[string key] { get { return Obj()[key]; } set { Obj()[key] = value; } }
        public ICollection<string> Keys { get { return Obj().Keys; } }
        public int Count { get { return type == JsonType.Array ? list.Count : Obj().Count; } }
        public void Add(JsonData item) { Arr().Add(item); }
        public void Clear() { obj?.Clear(); list?.Clear(); }
        public void SetJsonType(JsonType t)
        {
            if (t == type) return;
            type = t; value = null;
            obj = t == JsonType.Object ? new Dictionary<string, JsonData>() : null;
            list = t == JsonType.Array ? new List<JsonData>() : null;
        }
        Dictionary<string, JsonData> Obj()
        {
            if (type == JsonType.None) SetJsonType(JsonType.Object);
            return obj ?? throw new InvalidOperationException("Instance of JsonData is not a dictionary");
        }
        List<JsonData> Arr()
        {
            if (type == JsonType.None) SetJsonType(JsonType.Array);
            return list ?? throw new InvalidOperationException("Instance of JsonData is not a list");
        }
        IEnumerator IEnumerable.GetEnumerator() { return type == JsonType.Array ? list.GetEnumerator() : (IEnumerator)Obj().Values.GetEnumerator(); }

        public string ToJson() { return type == JsonType.None ? "" : Token(this).ToString(Formatting.None); }
        public override string ToString()
        {
            return type == JsonType.Object || type == JsonType.Array ? ToJson() : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        static JToken Token(JsonData d)
        {
            if (d == null) return JValue.CreateNull();
            if (d.type == JsonType.Object) return new JObject(d.obj.Select(p => new JProperty(p.Key, Token(p.Value))));
            if (d.type == JsonType.Array) return new JArray(d.list.Select(Token));
            return new JValue(d.value);
        }
        internal static JsonData From(JToken t)
        {
            switch (t.Type)
            {
                case JTokenType.Object:
                    var o = new JsonData(); o.SetJsonType(JsonType.Object);
                    foreach (JProperty p in t.Children<JProperty>()) o.obj[p.Name] = From(p.Value);
                    return o;
                case JTokenType.Array:
                    var a = new JsonData(); a.SetJsonType(JsonType.Array);
                    foreach (JToken c in t) a.list.Add(From(c));
                    return a;
                case JTokenType.Integer:
                    long l = t.Value<long>();
                    return l >= int.MinValue && l <= int.MaxValue ? (JsonData)(int)l : l;
                case JTokenType.Float: return t.Value<double>();
                case JTokenType.Boolean: return t.Value<bool>();
                case JTokenType.Null: return null;
                default: return t.ToString();
            }
        }

        public static implicit operator JsonData(string v) { return new JsonData(JsonType.String, v); }
        public static implicit operator JsonData(int v) { return new JsonData(JsonType.Int, v); }
        public static implicit operator JsonData(long v) { return new JsonData(JsonType.Long, v); }
        public static implicit operator JsonData(double v) { return new JsonData(JsonType.Double, v); }
        public static implicit operator JsonData(bool v) { return new JsonData(JsonType.Boolean, v); }
    }

    public static class JsonMapper
    {
        public static string ToJson(object obj) { return obj is JsonData d ? d.ToJson() : JsonConvert.SerializeObject(obj); }
        public static T ToObject<T>(string json) { return JsonConvert.DeserializeObject<T>(json); }
        public static JsonData ToObject(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return JsonData.From(JToken.ReadFrom(reader));
        }
    }
}
