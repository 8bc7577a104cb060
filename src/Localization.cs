using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The texts in the chosen language, from the table Resources/Localization: one row a key, one
/// column a language, tab separated.
/// </summary>
public static class Localization
{
    static Dictionary<string, string> texts = new Dictionary<string, string>();

    /// <summary>
    /// Reads the column of the language named ("Japanese" or "English").
    /// </summary>
    public static void Initialize(string language)
    {
        texts = new Dictionary<string, string>();
        string[] rows = Resources.Load<TextAsset>("Localization").text.Replace("\r", "").Split('\n');
        int column = Array.IndexOf(rows[0].Split('\t'), language);
        for (int i = 1; i < rows.Length; i++)
        {
            string[] cells = rows[i].Split('\t');
            if (column > 0 && cells.Length > column)
            {
                texts[cells[0]] = cells[column].Replace("\\n", "\n");
            }
        }
    }

    /// <summary>
    /// A key with no text gives the key itself.
    /// </summary>
    public static string GetText(string key)
    {
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
