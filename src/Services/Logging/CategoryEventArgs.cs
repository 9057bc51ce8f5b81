using System;
using Rendazo.ApplicationModel.Contracts;

namespace Rendazo.ApplicationModel.Services.Logging
{
  /// <summary>
  /// Holds information about a category that has been added or removed from a
  /// collection or is about to be added or removed.
  /// </summary>
  public class CategoryEventArgs : EventArgs
  {
    /// <summary>
    /// Internal so only this assembly raises category events.
    /// </summary>
    internal CategoryEventArgs(Category category)
    {
      Category = category;
    }

    /// <summary>
    /// Gets the category that has been added to the collection or about to be added to the collection.
    /// </summary>
    /// <value>
    /// The category.
    /// </value>
    public Category Category { get; }
  }
}
