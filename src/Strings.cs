/*
 * Forwards the current language and string lookups to the RalviDex localization Strings class
 * keyed by StringsKeys; MyLanguage may be null.
 */
using RalviDex.Localization;
using UnityEngine;

public static class Strings 
{
    public static SystemLanguage? MyLanguage
    {
        get
        {
            return RalviDex.Localization.Strings<StringsKeys>.MyLanguage;
        }
    }
    
    public static string Get(StringsKeys key)
    {
        return RalviDex.Localization.Strings<StringsKeys>.Get(key);
    }
}
