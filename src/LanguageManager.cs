using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The words of the screens by key, read once from the language table (res/language.txt: one
/// "key=value" a line, '#' starts a comment). A key that the table lacks reads as the key itself.
/// </summary>
public static class LanguageManager
{
    private static Dictionary<string, string> words;

    private static Dictionary<string, string> Words
    {
        get
        {
            if (words == null)
            {
                words = new Dictionary<string, string>();
                TextAsset table = Resources.Load<TextAsset>("language");
                if (table != null)
                {
                    foreach (string line in table.text.Split('\n'))
                    {
                        string entry = line.TrimEnd('\r');
                        int split = entry.IndexOf('=');
                        if (entry.StartsWith("#") || split <= 0)
                        {
                            continue;
                        }
                        words[entry.Substring(0, split)] = entry.Substring(split + 1).Replace("\\n", "\n");
                    }
                }
            }
            return words;
        }
    }

    public static bool ContainsKey(string key)
    {
        return Words.ContainsKey(key);
    }

    /// <summary>
    /// The word for key, with {0}, {1}... filled from args when any are given.
    /// </summary>
    public static string GetWord(string key, params object[] args)
    {
        string word;
        if (!Words.TryGetValue(key, out word))
        {
            return key;
        }
        return args.Length == 0 ? word : string.Format(word, args);
    }
}
