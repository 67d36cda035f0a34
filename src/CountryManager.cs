using System;
using System.Collections.Generic;
using System.Linq;

public class CountryManager
{
    /// <summary>Every country of StringsKeys, 1001 and up, as its localized name and id, by name.</summary>
    public IEnumerable<KeyValuePair<string, int>> SortedCountries
    {
        get
        {
            return Enum.GetValues(typeof(StringsKeys)).Cast<StringsKeys>()
                .Where(key => (int)key > 1000)
                .Select(key => new KeyValuePair<string, int>(Strings.Get(key), (int)key))
                .OrderBy(country => country.Key);
        }
    }
}
