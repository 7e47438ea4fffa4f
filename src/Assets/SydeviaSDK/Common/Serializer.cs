using Newtonsoft.Json;
using SydeviaSDK.Network;

namespace SydeviaSDK.Common.Serializer
{
    public static class HttpHelperResponseSerializer
    {
        /// <summary>
        /// 把响应文本反序列化为 T
        /// </summary>
        public static T Deserialize<T>(this HttpHelperResponse response)
        {
            return JsonConvert.DeserializeObject<T>(response.text);
        }
    }
}
