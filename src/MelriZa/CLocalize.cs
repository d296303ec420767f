/*
 * Hands out one shared CLocalize, made on the first getInstance call; its getCulture returns a new
 * en-US culture while Common.englishver is set and otherwise the current UI culture.
 */
using System.Globalization;

namespace MelriZa
{
    /// <summary>
    /// Chooses the culture of the pages' texts.
    /// </summary>
    public class CLocalize
    {
        private static CLocalize instance;

        public static CLocalize getInstance()
        {
            if (instance == null)
                instance = new CLocalize();
            return instance;
        }

        public CultureInfo getCulture()
        {
            if (Common.englishver)
                return new CultureInfo("en-US");
            return CultureInfo.CurrentUICulture;
        }
    }
}
