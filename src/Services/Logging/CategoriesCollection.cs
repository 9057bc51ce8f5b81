using System;
using System.Collections.Generic;
using Rendazo.ApplicationModel.Contracts;

namespace Rendazo.ApplicationModel.Services.Logging
{
  /// <summary>
  /// Collection of categories that a log message can contain.
  /// </summary>
  public class CategoriesCollection : List<Category>
  {

    /// <summary>
    /// Occurs when  category is added to the category collection.
    /// </summary>
    public event EventHandler<CategoryEventArgs> CategoryAdded;

    /// <summary>
    /// Occurs when a category is removed from the category collection.
    /// </summary>
    public event EventHandler<CategoryEventArgs> CategoryRemoved;

    /// <summary>
    /// Occurs when all categories are removed from the category collection.
    /// </summary>
    public event EventHandler<EventArgs> CategoriesCleared; 

    /// <summary>
    /// Triggers the <see cref="CategoryAdded"/> event.
    /// </summary>
    /// <param name="e">Information about the <see cref="Category"/> that has been added to the collection.</param>
    protected virtual void OnCategoryAdded(CategoryEventArgs e)
    {
      if (CategoryAdded != null)
      {
        CategoryAdded(this, e);
      }
    }

    /// <summary>
    /// Triggers the <see cref="CategoryRemoved"/> event.
    /// </summary>
    /// <param name="e">Information about the category that has been removed from the collection.</param>
    protected virtual void OnCategoryRemoved(CategoryEventArgs e)
    {
      if (CategoryRemoved != null)
      {
        CategoryRemoved(this, e);
      }
    }

    /// <summary>
    /// Triggers the <see cref="CategoriesCleared"/> event.
    /// </summary>
    /// <param name="e">Information about the categories that have been removed.</param>
    protected virtual void OnCategoriesCleared(EventArgs e)
    {
      if (CategoriesCleared != null)
      {
        CategoriesCleared(this, e);
      }
      
    }

    /// <summary>
    /// Adds a category to the collection.
    /// </summary>
    /// <param name="category">Object that will be added to the collection.</param>
    public new void Add(Category category)
    {
      // The new modifiers hide the List methods; calls through a List<Category> or IList reference
      // raise no events.
      base.Add(category);
      var e = new CategoryEventArgs(category);
      OnCategoryAdded(e);
    }

    /// <summary>
    /// Adds a range of categories to the collection.
    /// </summary>
    /// <param name="categories">IEnumerable that holds the categories that should be added.</param>
    public new void AddRange(IEnumerable<Category> categories)
    {
      // Throws on null before the null check below is reached.
      base.AddRange(categories);

      if (categories != null)
      {
        // Enumerates the source a second time; a one-shot sequence would add items but raise no
        // events.
        foreach (Category cat in categories)
        {
          var e = new CategoryEventArgs(cat);
          OnCategoryAdded(e);
        }
      }
    }

    /// <summary>
    /// Removes a category from the collection.
    /// </summary>
    /// <param name="category">Category that should be removed.</param>
    public new void Remove(Category category)
    {
      // The event fires even if the category was not present.
      base.Remove(category);

      var e = new CategoryEventArgs(category);
      OnCategoryRemoved(e);
    }

    /// <summary>
    /// Removes all categories from the collection.
    /// </summary>
    public new void Clear()
    {
      // Fires one cleared event, not one removal per item.
      base.Clear();

      var e = new EventArgs();
      OnCategoriesCleared(e);
    }
  }
}
