/// <summary>
/// Hands a raw "code&amp;name=payload" style response to a callback as a state code and a payload,
/// and cuts the text between fixed start and end markers out of a response.
/// </summary>
public class HTTPParser
{
    public delegate void HTTPParserCallback(string state_str, string json_str);

    public static void ParseToJson(string response, HTTPParserCallback callback)
    {
        string response_json = string.Empty;
        // Everything before the first '&' becomes the state code; the rest, including the '&'
        // itself, is searched for the payload.
        int end_index = response.IndexOf("&");
        string state_code_str = string.Empty;
        string state_str = string.Empty;
        if (end_index != -1)
        {
            state_code_str = response.Substring(0, end_index);
            state_str = response.Substring(end_index);
        }
        else
        {
            // With no '&', the first seven characters are passed as the state code with an empty
            // payload.
            state_code_str = response.Substring(0, 7);
            callback(state_code_str, "");
            return;
        }

        end_index = state_str.IndexOf("=");

        // The payload is everything after the first '='. For "200&data={...}", this gives state
        // "200" and payload "{...}".
        response_json = state_str.Substring(end_index + 1);
        callback(state_code_str, response_json);
    }

    /// <summary>
    /// 从响应数据中找到有效数据 
    /// </summary>
    /// <param name="data"></param>
    public static string ParseXzgLua(string data)
    {
        // 14 is the length of "xzg_lua_start:". For "aaxzg_lua_start:BODYxzg_lua_end", start = 2 +
        // 14 = 16 and end = 20, so the result is "BODY".
        int start = data.IndexOf("xzg_lua_start:") + 14;
        int end = data.IndexOf("xzg_lua_end");
        string result = data.Substring(start, end - start);
        return result;
    }

    /// <summary>
    /// 从响应数据中找到基于Json的协议数据 
    /// </summary>
    /// <param name="data"></param>
    public static string ParseXzgJson(string data)
    {
        // 15 is the length of "xzg_json_start:", so the slice begins right after the marker and
        // stops before "xzg_json_end".
        int start = data.IndexOf("xzg_json_start:") + 15;
        int end = data.IndexOf("xzg_json_end");
        string result = data.Substring(start, end - start);
        return result;
    }
}
