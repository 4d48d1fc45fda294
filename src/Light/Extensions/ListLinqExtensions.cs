/*
 * Adds up a list of Energy values with Energy's + operator; an empty list returns a new default
 * Energy.
 */
using System.Collections.Generic;

using Light.Logic;

namespace Light.Extensions
{
    public static class ListLinqExtensions
    {
        public static Energy Sum(this List<Energy> list)
        {
            Energy result = new Energy();
			foreach (var item in list)
				result += item;
			return result;
        }
    }
}
