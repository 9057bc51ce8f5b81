/*
 * Describes a database to update: its connection, provider and connection string, its product
 * name, flags for major upgrade and compaction, and the identified Updater steps.
 */
using System.Collections.Generic;
using System.Data;
using Rendazo.ApplicationModel.Update.Objects;

namespace Rendazo.ApplicationModel.Update
{
    public interface IDatabaseUpdate
    {
        IDbConnection GetConnection();
        string ProviderName { get; }
        string ConnectionString { get; }
        IList<Updater> IdentifyUpdates();
        bool IsMajorUpgrade { get; }
        string ProductName { get; }
        bool CompactDatabase { get; }
    }
}
