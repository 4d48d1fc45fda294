/*
 * Holds one text in Russian and English, keyed by two-letter locale code, and serves the one for
 * the locale read at construction; ResourceReader.Locale must be set before any instance is built.
 */
using System.Collections.Generic;
using System.Linq;
using System;
public class LocalizedString
{
	private string currentLocale;
	private Dictionary<string, string> strings = new Dictionary<string, string>();
	public LocalizedString(string rus, string eng)
	{
		strings.Add(ResourceReader.rusLocale, rus);
		strings.Add(ResourceReader.engLocale, eng);

		currentLocale = ResourceReader.GetStringLocale();

		// Throws only when one translation is empty and the other is not; both empty passes.
		if (strings.Any(x => x.Value == string.Empty))
		{
			if (strings.Any(x => x.Value != string.Empty))
				throw new Exception("Check localized strings! There is an empty string");
		}
	}

	public string Eng
	{
		get
		{
			return strings[ResourceReader.engLocale];
		}
	}

	public string Rus
	{
		get
		{
			return strings[ResourceReader.rusLocale];
		}
	}

	public string Localized
	{
		get
		{
			// Uses the locale captured in the constructor, so a later change to
			// ResourceReader.Locale does not affect existing instances.
			return strings[currentLocale];
		}
    }

    public override string ToString()
    {
        return Rus + "; " + Eng;
    }
}
