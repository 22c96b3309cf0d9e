/*
 * Replaces the current culture with one built from just the two-letter language, mapping zh to
 * zh-Hans and en to en-US, so "pt-BR" becomes "pt" and "zh-TW" becomes "zh-Hans". An empty culture
 * name falls back to en-US.
 */
using System.Globalization;

public class LocalizationFixHelper
{
	public static void FixLocalizations()
	{
        var lang = CultureInfo.CurrentCulture.Name;
        if (string.IsNullOrEmpty(lang))
            lang = "en";

        lang = lang.ToLower().Substring(0, 2);
        if (lang.StartsWith("zh"))
        {
            lang = "zh-Hans";
        }

        if (lang.StartsWith("en"))
        {
            lang = "en-US";
        }

        var newCulture = new CultureInfo(lang);

        CultureInfo.CurrentCulture = newCulture;
        CultureInfo.CurrentUICulture = newCulture;
        // Setting the thread defaults as well makes threads started later use the same culture.
        CultureInfo.DefaultThreadCurrentCulture = newCulture;
        CultureInfo.DefaultThreadCurrentUICulture = newCulture;
    }

    public LocalizationFixHelper()
    {
    }
}
