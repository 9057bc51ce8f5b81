/*
 * Finds the chain of updates that brings a database from its stored version to the newest version
 * this program knows. Subclasses declare steps as public methods or as public fields holding a
 * script, each marked with UpdateInfoAttribute. GetAllUpdates collects these steps by reflection.
 * IdentifyUpdates reads the [Version] table and links steps whose VersionFrom equals the previous
 * VersionTo. It also sets IsMajorUpgrade and CompactDatabase, so those properties are only
 * meaningful after it has run.
 */
namespace Rendazo.ApplicationModel.Update;

using Rendazo.ApplicationModel.Update.Attributes;
using Rendazo.ApplicationModel.Update.Objects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;

/*
 * Der DatabaseUpdateBase implementiert den IDatabaseUpdate
 *
 */

public class DatabaseUpdateBase : IDatabaseUpdate
{
	#region Fields

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly string _providerName;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly string _connectionString;

	/// <summary>
	/// Set from the 'Unlimited' row in IdentifyUpdates. While it is true, CheckForMajorUpgrade can
	/// report a major upgrade.
	/// </summary>
	private bool _dbIsUpdateLimited = true;

	#endregion

	#region Construction

	protected DatabaseUpdateBase(string providerName, string connectionString)
	{
		this._providerName = providerName;
		this._connectionString = connectionString;
	}

	#endregion

	#region Private

	/// <summary>
	/// Only public instance methods declared on the concrete subclass are searched, so methods
	/// inherited from a base class are skipped; fields include every public field. Attributes
	/// lacking VersionFrom or VersionTo are ignored. IdentifyUpdates later reassigns the
	/// CompactDatabase flag set here from the open counter.
	/// </summary>
	protected IList<Updater> GetAllUpdates()
	{
		IList<Updater> updates = new List<Updater>();

		Type type = this.GetType();
		foreach (MethodInfo methodInfo in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			string methodName = methodInfo.Name;

			foreach (Attribute attribute in Attribute.GetCustomAttributes(methodInfo))
			{
				if (attribute is UpdateInfoAttribute)
				{
					var aUpdateInfoAttribute = (UpdateInfoAttribute)attribute;
					string versionFrom = aUpdateInfoAttribute.VersionFrom;
					string versionTo = aUpdateInfoAttribute.VersionTo;
					string anwendung = aUpdateInfoAttribute.Anwendung;
					if ((versionFrom != null) && (versionTo != null))
					{
						updates.Add(new Updater(versionFrom, versionTo, anwendung, methodName, false));
					}
				}

				if (attribute is CompactDatabaseAttribute)
				{
					this.CompactDatabase = true;
				}
			}
		}

		foreach (FieldInfo fieldInfo in this.GetType().GetFields())
		{
			string script = fieldInfo.GetValue(this).ToString();
			foreach (Attribute attribute in Attribute.GetCustomAttributes(fieldInfo))
			{
				if (attribute is UpdateInfoAttribute)
				{
					var aUpdateInfoAttribute = (UpdateInfoAttribute)attribute;
					string versionFrom = aUpdateInfoAttribute.VersionFrom;
					string versionTo = aUpdateInfoAttribute.VersionTo;
					string anwendung = aUpdateInfoAttribute.Anwendung;
					if ((versionFrom != null) && (versionTo != null))
					{
						updates.Add(new Updater(versionFrom, versionTo, anwendung, script, true));
					}
				}

				if (attribute is CompactDatabaseAttribute)
				{
					this.CompactDatabase = true;
				}
			}
		}

		return updates;
	}

	/// <summary>
	/// Returns true only when updates are limited and the major number rises, e.g. 1.9.0 to 2.0.0
	/// gives 2 &gt; 1. Strings that Version cannot parse yield false instead of throwing.
	/// </summary>
	protected bool CheckForMajorUpgrade(Updater updater)
	{
		try
		{
			var oldVersion = new Version(updater.VersionFrom);
			var newVersion = new Version(updater.VersionTo);

			return this._dbIsUpdateLimited && newVersion.Major > oldVersion.Major;
		}
		catch (Exception)
		{
			return false;
		}
	}

	protected virtual string GetProductName()
	{
		return nameof(DatabaseUpdateBase);
	}

	/// <summary>
	/// Accepts the version if some step ends exactly at it or shares its first two parts, e.g.
	/// 2.3.5 passes when a step targets 2.3.0. Both strings need at least two dot-separated parts.
	/// With no steps at all it always throws.
	/// </summary>
	private void CheckDBCompatible(IList<Updater> allUpdates, string version)
	{
		char[] separator = { '.' };
		string[] versionParts = version.Split(separator);
		bool versionKnown = false;
		bool sameMinorVersion = false;

		foreach (Updater updater in allUpdates)
		{
			if (updater.VersionTo == version)
			{
				versionKnown = true;
			}

			string[] targetParts = updater.VersionTo.Split(separator);
			if (targetParts[0] == versionParts[0] && targetParts[1] == versionParts[1])
			{
				sameMinorVersion = true;
			}
		}

		if (!versionKnown && !sameMinorVersion)
		{
			throw new DatabaseVersionToNewException(string.Format(CultureInfo.CurrentCulture, "Datenbankversion ({0}) ist zu neu und kann von dieser Programmversion nicht geöffnet werden!", version));
		}
	}

	#endregion

	#region IDatabaseUpdate Members

	/// <summary>
	/// The caller owns the returned open connection and must dispose it. If Open fails, the
	/// connection is disposed before the wrapping exception is thrown.
	/// </summary>
	public IDbConnection GetConnection()
	{
		IDbConnection connection = DbProviderFactoryRepository.DbProviderFactories
			.GetFactory(this._providerName)
			.CreateConnection();
		connection.ConnectionString = this._connectionString;
		if (connection.State != ConnectionState.Open)
		{
			try
			{
				connection.Open();
			}
			catch (Exception exception)
			{
				connection.Dispose();
				throw new Exception("Fehler beim öffnen der Datenbankverbindung", exception);
			}
		}

		return connection;
	}

	public virtual IList<Updater> IdentifyUpdates()
	{
		IDbCommand queryCommand;
		IList<Updater> allUpdates = this.GetAllUpdates();
		IList<Updater> updates = new List<Updater>();

		string currectDatabaseVersion;
		string currectApplicationVersion;

		using (var connection = this.GetConnection())
		{
			queryCommand = connection.CreateCommand();
			queryCommand.CommandText = "SELECT [Version] FROM [Version] WHERE [Modul] = 'Anwendung'";
			currectApplicationVersion = Convert.ToString(queryCommand.ExecuteScalar(), CultureInfo.InvariantCulture);

			queryCommand = connection.CreateCommand();
			queryCommand.CommandText = "SELECT [Version] FROM [Version] WHERE [Modul] = 'Datenbank'";
			currectDatabaseVersion = Convert.ToString(queryCommand.ExecuteScalar(), CultureInfo.InvariantCulture);

			queryCommand = connection.CreateCommand();
			queryCommand.CommandText = "SELECT [Version] FROM [Version] WHERE [Modul] = 'Unlimited'";
			// A missing row gives an empty string from Convert.ToString, which is not "0", so the
			// database then counts as limited.
			this._dbIsUpdateLimited = Convert.ToString(queryCommand.ExecuteScalar(), CultureInfo.InvariantCulture) != "0";

			int openCounter = 0;
			queryCommand = connection.CreateCommand();
			queryCommand.CommandText = "SELECT [Version] FROM [Version] WHERE [Modul] = 'OpenCounter'";
			IDataReader reader = queryCommand.ExecuteReader();
			if (reader.Read())
			{
				int.TryParse(reader.GetString(0), out openCounter);
			}

			// Every tenth open requests compaction: a counter of 20 gives true and 23 gives false.
			// A missing row or an unparsable value leaves 0, which also gives true.
			this.CompactDatabase = (openCounter % 10) == 0;

			connection.Close();
		}

		bool foundFollower = true;
		this.IsMajorUpgrade = false;
		string findFollowerVersionFrom = currectDatabaseVersion;
		// Follows the chain from the stored version: with steps 1.0→1.1 and 1.1→1.2 and a database
		// at 1.0, both are added in order. Only steps whose Anwendung equals the stored
		// application version count, and the first match in the collected list wins.
		while (foundFollower)
		{
			Updater foundFollowerUpdater = null;
			foreach (Updater updaterToCheck in allUpdates)
			{
				//Suchen nach evtl gefundenen Updates..
				if (updaterToCheck.VersionFrom == findFollowerVersionFrom && foundFollowerUpdater == null && updaterToCheck.Anwendung == currectApplicationVersion)
				{
					foundFollowerUpdater = updaterToCheck;
				}
			}

			//Nachfolger gefunden?
			if (foundFollowerUpdater != null)
			{
				updates.Add(foundFollowerUpdater);
				findFollowerVersionFrom = foundFollowerUpdater.VersionTo;
				if (this.CheckForMajorUpgrade(foundFollowerUpdater))
				{
					this.IsMajorUpgrade = true;
				}
			}
			else
			{
				foundFollower = false;
			}
		}

		// An empty chain means the database is either current or newer than this program, and
		// CheckDBCompatible tells the two apart.
		if (updates.Count == 0)
		{
			this.CheckDBCompatible(allUpdates, currectDatabaseVersion);
		}

		return updates;
	}

	public string ProviderName
	{
		get { return this._providerName; }
	}

	public string ConnectionString
	{
		get { return this._connectionString; }
	}

	public bool IsMajorUpgrade { get; private set; }

	public string ProductName
	{
		get { return this.GetProductName(); }
	}

	public bool CompactDatabase { get; private set; }

	#endregion

}
