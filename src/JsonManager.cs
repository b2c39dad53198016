/*
 * Loads one JSON text asset per ETC.JSON_TYPE value from Resources/Json into its own JsonObject,
 * then parses them on request. DataSet must run before Parse, and GetJsonObj indexes the list by
 * enum value, so it throws before DataSet has filled it.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class JsonManager : MonoBehaviour {

    private List<JsonObject> jsonobjs = new List<JsonObject>();
    private List<string> JSonFileNames = new List<string>();

    //읽어들임 및 처리
    public string ReadFile(string filename)
    {
        string data = string.Empty;

        try
        {
            // If the asset is missing, Resources.Load yields null and asset.text throws; the catch
            // logs it and an empty string is returned.
            TextAsset asset = Resources.Load("Json/" + filename, typeof(TextAsset)) as TextAsset;
            StringReader r = new StringReader(asset.text);
            data = r.ReadToEnd();
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.ToString());
        }
        return data;
    }

    //파일이름 가져오기
    public void DataSet()
    {
        for (int i = 0; i < (int)ETC.JSON_TYPE.MAX; i++)
        {
            jsonobjs.Add(new JsonObject());
            // Slot i is named after enum value i, which keeps both lists in enum order.
            JSonFileNames.Add(((ETC.JSON_TYPE)i).ToString());
        }

        for (int i = 0; i < jsonobjs.Count; i++)
        {
            if (jsonobjs[i] != null)
            {
                string data = ReadFile(JSonFileNames[i]);
                jsonobjs[i].SetJSonString(data);
            }
        }
    }
    //로드
    public void Parse()
    {
        for(int i=0;i<jsonobjs.Count;i++)
        {
            if(jsonobjs[i] != null)
            {
                jsonobjs[i].Parse();
            }
        }
    }
    public JsonObject GetJsonObj(ETC.JSON_TYPE json_type)
    {
        return jsonobjs[(int)json_type];
    }
}
