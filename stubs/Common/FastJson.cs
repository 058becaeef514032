// Replacement for fastJSON: JSON.ToJSON, handed on to Newtonsoft.Json.
namespace fastJSON
{
    public static class JSON
    {
        public static string ToJSON(object obj)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(obj);
        }
    }
}
