// Stand-in for the Lexic name-generator package's NameGenerator component: each call joins random syllables into a new name.
using System.Collections.Generic;
using UnityEngine;

namespace Lexic
{
    public class NameGenerator : MonoBehaviour
    {
        public List<string> syllables = new List<string> { "ka", "ro", "mi", "tal", "ven", "dor", "sa", "lin", "gar", "el", "zu", "bri" };
        public int minSyllables = 2, maxSyllables = 3;

        public string GetNextRandomName()
        {
            string name = string.Empty;
            for (int n = Random.Range(minSyllables, maxSyllables + 1); n > 0; n--)
                name += syllables[Random.Range(0, syllables.Count)];
            return char.ToUpperInvariant(name[0]) + name.Substring(1);
        }
    }
}
