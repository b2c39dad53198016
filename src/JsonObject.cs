/*
 * Holds a JSON string, parses it into a root node when Parse runs, and returns named members of
 * that root as arrays, so Parse must run first.
 */
using UnityEngine;
using SimpleJSON;

public class JsonObject
{
    string str_json = string.Empty;

    JSONNode JsonRoot = new JSONNode();

    public void SetJSonString(string str)
    {
        str_json = str;
    }

    public void Parse()
    {
        JsonRoot = JSON.Parse(str_json);
    }

    public JSONArray GetSubName(string name)
    {
        return (JSONArray)JsonRoot[name];
    }
}
