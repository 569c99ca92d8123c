using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// The game's texts, one "id=text" a line in Localization/strings.txt, read once.
    /// </summary>
    public static class LocalizationManager
    {
        private static Dictionary<string, string> strings;

        /// <summary>
        /// An unknown id gives the id itself.
        /// </summary>
        public static string GetLocalizedString(string id)
        {
            if (strings == null)
            {
                strings = new Dictionary<string, string>();
                foreach (string line in File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "Localization/strings.txt")))
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0)
                    {
                        strings[line.Substring(0, separator)] = line.Substring(separator + 1);
                    }
                }
            }

            return strings.TryGetValue(id, out string text) ? text : id;
        }
    }
}
