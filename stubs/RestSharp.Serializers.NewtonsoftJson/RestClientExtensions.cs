// Stand-in for the RestSharp 106 serializer package RestSharp.Serializers.NewtonsoftJson (not served here):
// only UseNewtonsoftJson(IRestClient, JsonSerializerSettings), which HttpManager calls.
using System.IO;
using Newtonsoft.Json;
using RestSharp.Serialization;

namespace RestSharp.Serializers.NewtonsoftJson
{
    public static class RestClientExtensions
    {
        public static IRestClient UseNewtonsoftJson(this IRestClient client, JsonSerializerSettings settings)
        {
            var serializer = new JsonNetSerializer(settings);
            return client.UseSerializer(() => serializer);
        }
    }

    public class JsonNetSerializer : IRestSerializer
    {
        private readonly JsonSerializer _serializer;

        public JsonNetSerializer(JsonSerializerSettings settings)
        {
            _serializer = JsonSerializer.Create(settings);
        }

        public string[] SupportedContentTypes { get; } =
            { "application/json", "text/json", "text/x-json", "text/javascript", "*+json" };

        public DataFormat DataFormat => DataFormat.Json;

        public string ContentType { get; set; } = "application/json";

        public string Serialize(object obj)
        {
            using var writer = new StringWriter();
            _serializer.Serialize(writer, obj);
            return writer.ToString();
        }

        public string Serialize(Parameter bodyParameter) => Serialize(bodyParameter.Value);

        public T Deserialize<T>(IRestResponse response)
        {
            if (string.IsNullOrEmpty(response.Content))
                return default;
            using var reader = new JsonTextReader(new StringReader(response.Content));
            return _serializer.Deserialize<T>(reader);
        }
    }
}
