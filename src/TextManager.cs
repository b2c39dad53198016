/*
 * Loads indexed texts in two languages from the TEXT JSON data and returns the one for the current
 * language. Parser fills TextContainer once. GetText then looks up an index and asks its TextInfo
 * for the string.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class TextInfo
{
    public string text;
    public string text_en;

    /// <summary>
    /// English gets text_en, and every other language, Korean included, gets text.
    /// </summary>
    public string GetText()
    {
        ETC.LANGUAGE set_language = Static.GetInstance.GetLanguageManager().GetCurrentLanguage();
        switch (set_language)
        {
            default:
                return text;
            case ETC.LANGUAGE.ENGLISH:
                return text_en;
        }
    }
}

public class TextManager : MonoBehaviour
{
    public Dictionary<int, TextInfo> TextContainer = new Dictionary<int, TextInfo>();

    public void Parser()
    {
        var text_parse = Static.GetInstance.GetJsonManager().GetJsonObj(ETC.JSON_TYPE.TEXT).GetSubName("TEXT");
        for (int i = 0; i < text_parse.Count; ++i)
        {
            // Add throws if two rows share an INDEX value.
            int text_key = text_parse[i]["INDEX"].AsInt;
            TextInfo text_info = new TextInfo();
            text_info.text = text_parse[i]["TEXT"].Value;
            text_info.text_en = text_parse[i]["TEXT_EN"].Value;
            TextContainer.Add(text_key, text_info);
        }
    }

    public string GetText(int index)
    {
        // An unknown index gives an empty string instead of throwing, so a missing entry shows as
        // blank text.
        if (!TextContainer.ContainsKey(index))
            return string.Empty;

        return TextContainer[index].GetText();
    }
}
