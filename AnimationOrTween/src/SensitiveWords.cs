using System;

/// <summary>
/// Masks the listed words in chat texts with one '*' a character.
/// </summary>
public class SensitiveWords
{
    static readonly string[] words = { "傻逼", "操你", "fuck", "shit", "外挂" };   //屏蔽词

    public static string CheckSensitiveWords(string text)
    {
        foreach (string word in words)
        {
            text = text.Replace(word, new string('*', word.Length), StringComparison.OrdinalIgnoreCase);
        }
        return text;
    }
}
