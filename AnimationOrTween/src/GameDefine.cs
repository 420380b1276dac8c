/*
 * Declares a parameterless callback delegate and two byte-backed enumerations.
 */
using UnityEngine;

public delegate void delSelectCallBack();

public enum enChatPrompt : byte
{
    NULL = 0,
    Big = 1,
    Small = 2,
}

public enum enGameCount : byte
{
    Free = 0,
    Play = 1,
    Start = 2,
    End = 3,
}
