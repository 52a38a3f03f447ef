// Replacement for the JSONObject asset the scripts parse the platform's JSON with, with only the members
// they call. As in the asset, str keeps a string as it stands between its quotes (\uXXXX escapes kept).
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Parses JSON by recursive descent into a tree whose objects keep keys and values in parallel
/// lists; a missing key or index gives null, and ToString writes the tree back unspaced.
/// </summary>
public class JSONObject
{
    enum Kind { Literal, String, Array, Object }

    Kind kind;
    string literal;
    readonly List<string> keys = new List<string>();
    readonly List<JSONObject> list = new List<JSONObject>();

    public string str;
    public bool b;

    JSONObject() { }

    public JSONObject(string str)
    {
        int at = 0;
        Read(str, ref at);
    }

    public JSONObject this[string key]
    {
        get
        {
            int index = keys.IndexOf(key);
            return index < 0 ? null : list[index];
        }
    }

    public JSONObject this[int index] => index >= 0 && index < list.Count ? list[index] : null;

    void Read(string text, ref int at)
    {
        SkipSpace(text, ref at);
        // Empty or blank text throws here in this stub, whereas the asset leaves a null-typed
        // object.
        char c = text[at];
        if (c == '{' || c == '[')
        {
            kind = c == '{' ? Kind.Object : Kind.Array;
            at++;
            SkipSpace(text, ref at);
            while (text[at] != '}' && text[at] != ']')
            {
                if (kind == Kind.Object)
                {
                    SkipSpace(text, ref at);
                    keys.Add(ReadString(text, ref at));
                    SkipSpace(text, ref at);
                    at++; // ':'
                }
                JSONObject item = new JSONObject();
                item.Read(text, ref at);
                list.Add(item);
                SkipSpace(text, ref at);
                if (text[at] == ',')
                    at++;
                SkipSpace(text, ref at);
            }
            at++;
        }
        else if (c == '"')
        {
            kind = Kind.String;
            str = ReadString(text, ref at);
        }
        else
        {
            int start = at;
            while (at < text.Length && ",]} \t\r\n".IndexOf(text[at]) < 0)
                at++;
            literal = text.Substring(start, at - start);
            b = literal == "true";
        }
    }

    static string ReadString(string text, ref int at)
    {
        int start = ++at;
        while (text[at] != '"')
            at += text[at] == '\\' ? 2 : 1;
        return text.Substring(start, at++ - start);
    }

    static void SkipSpace(string text, ref int at)
    {
        while (at < text.Length && char.IsWhiteSpace(text[at]))
            at++;
    }

    public override string ToString()
    {
        switch (kind)
        {
            case Kind.String:
                return "\"" + str + "\"";
            case Kind.Array:
            case Kind.Object:
                StringBuilder json = new StringBuilder(kind == Kind.Object ? "{" : "[");
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0)
                        json.Append(',');
                    if (kind == Kind.Object)
                        json.Append('"').Append(keys[i]).Append("\":");
                    json.Append(list[i]);
                }
                return json.Append(kind == Kind.Object ? "}" : "]").ToString();
            default:
                return literal;
        }
    }
}
