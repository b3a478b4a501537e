// Stand-in for I2 Localization: terms translated from Resources/I2Languages.txt, and the Localize component.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static Dictionary<string, string> translations;

        // The term's translation; a term the file does not hold comes back as it is.
        public static string GetTermTranslation(string term)
        {
            if (translations == null)
                Load();
            string translation;
            if (term != null && translations.TryGetValue(term, out translation))
                return translation;
            return term;
        }

        // Lines "term=translation", read once.
        static void Load()
        {
            translations = new Dictionary<string, string>();
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.txt");
            if (!File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                    translations[line.Substring(0, eq)] = line.Substring(eq + 1);
            }
        }
    }

    // Shows the translation of its term in the text mesh beside it.
    public class Localize : MonoBehaviour
    {
        public string Term;

        public void SetTerm(string term)
        {
            Term = term;
            tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
            if (textMesh != null)
                textMesh.text = LocalizationManager.GetTermTranslation(term);
        }
    }
}
