// The program's own JSON helper: objects to and from JSON text through LitJson (public fields and properties by name).
using LitJson;

public static class JsonHelper
{
    public static T ToObject<T>(string json)
    {
        return JsonMapper.ToObject<T>(json);
    }

    public static string ToJson(object obj)
    {
        return JsonMapper.ToJson(obj);
    }
}
