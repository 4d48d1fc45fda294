/*
 * Keeps the current interface language as a two-letter code, restricted to "en" or "ru", and gives
 * it to LocalizedString as the key for choosing a translation.
 */
using System;
using System.Collections.Generic;

public static class ResourceReader
{
    private static string locale;
    public static void SetLanguage(string locale)
    {
        System.Globalization.CultureInfo res = new System.Globalization.CultureInfo(locale);
    }

    public static string Locale
    {
        get
        {
            return locale;
        }
        set
        {
            // Any unsupported value falls back to "en"; for example, "de" or "en-US" both store
            // "en".
            if (!supportedLocales.Contains(value))
            {
                locale = DEFAULT_LOCALE;
                return;
            }

            locale = value;
        }
    }

    public static string GetStringLocale()
    {
        // Since the setter only stores "en" or "ru", this returns the stored code unchanged; it
        // throws if Locale was never set.
        return locale.Substring(0, 2);
    }

    public static string LOCALE_SETTINGS = "current_locale";

    private static List<string> supportedLocales = new List<string>{ "en", "ru" };
    private static string DEFAULT_LOCALE = "en";

    public static string engLocale = "en";
    public static string rusLocale = "ru";
    public static string engPostfixLocale = "-US";
    public static string rusPostfixLocale = "-RU";
}
