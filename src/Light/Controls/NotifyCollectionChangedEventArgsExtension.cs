/*
 * Extension methods that return a collection-change event's NewItems or OldItems, or a new empty
 * list when that property is null, so callers can loop over the result without a null check.
 */
using System.Collections.Generic;
using System.Collections;
using System.Collections.Specialized;

namespace Light.Controls
{
	public static class NotifyCollectionChangedEventArgsExtension
	{
		public static IList NewItemsNotNull (this NotifyCollectionChangedEventArgs args)
		{
			return args.NewItems == null ? new List<object> () : args.NewItems;
		}

		public static IList OldItemsNotNull (this NotifyCollectionChangedEventArgs args)
		{
			return args.OldItems == null ? new List<object> () : args.OldItems;
		}
	}
}
