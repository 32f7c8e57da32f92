/*
 * Counts words, each a maximal run of characters that are neither whitespace nor in separators. It
 * skips delimiters, then alternately consumes a word and its trailing delimiters.
 */
using System.Linq;

namespace Eltetec.Common.Helpers
{
    public static class StringExtension
    {
        public static int WordCount(this string text, string separators = "")
        {
            var cptWord = 0;
            var cpt = 0;

            for (; cpt < text.Length && (char.IsWhiteSpace(text[cpt]) || separators.Contains(text[cpt])); cpt++)
            {
            }

            while (cpt < text.Length)
            {
                for (; cpt < text.Length && !char.IsWhiteSpace(text[cpt]) && !separators.Contains(text[cpt]); cpt++)
                {
                }

                // One count per run; e.g. " a,,b " with separators "," gives 2, and all-delimiter
                // text gives 0.
                cptWord++;

                for (; cpt < text.Length && (char.IsWhiteSpace(text[cpt]) || separators.Contains(text[cpt])); cpt++)
                {
                }
            }

            return cptWord;
        }
    }
}
