/*
 * Subscribes to a collection's change event and passes each added item to one delegate and each
 * removed item to another, skipping items that are not of type T.
 */
namespace Rendazo.ApplicationModel;

#region Using Directives

using System;
using System.Collections;
using System.Collections.Specialized;

#endregion

public static class INotifyCollectionsChangedExtensions
{
	public static void RegisterAddAndRemoveDelegates<T>(this INotifyCollectionChanged collection, Action<T> addMethod, Action<T> removeMethod) where T : class
	{
		collection.CollectionChanged += (sender, e) =>
			{
				DoForEachItemInList(e.NewItems, addMethod);
				DoForEachItemInList(e.OldItems, removeMethod);
			};
	}

	private static void DoForEachItemInList<T>(IList list, Action<T> action) where T : class
	{
		if (list == null || action == null)
		{
			return;
		}

		foreach (var item in list)
		{
			var current = item as T;
			if (current != null)
			{
				action(current);
			}
		}
	}
}
