namespace Rendazo.ApplicationModel.Update.Attributes;

using System;

/// <summary>
/// Marks an update step after which the database is to be compacted.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Field)]
public sealed class CompactDatabaseAttribute : Attribute
{
}
