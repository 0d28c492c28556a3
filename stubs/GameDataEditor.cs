// Stand-in for Game Data Editor: TryGetCustom over the data dictionary.
using System.Collections.Generic;

namespace GameDataEditor
{
public static class DataDictionaryExtensions
{
    public static bool TryGetCustom<T>(this Dictionary<string, object> data, string key, out T value)
    {
        bool found = data.TryGetValue(key, out object record) && record is T;
        value = found ? (T)record : default;
        return found;
    }
}
}
