/*
 * Applies the updates found by an IDatabaseUpdate to its database inside one transaction.
 * UpdateDatabase asks the update object for the chain. ExecuteUpdates then runs each step,
 * advances the stored version row and writes a history entry before committing. The query
 * properties call IdentifyUpdates again on every read, so each read queries the database and
 * refreshes IsMajorUpgrade and CompactDatabase before returning them.
 */
namespace Rendazo.ApplicationModel.Update;

using Rendazo.ApplicationModel.Update.Objects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

/*
 * Der DbUPdateProvider stellt Methden zur Verfügung, die das Nutzen der Dwi transparent machen.
 */

public class DatabaseUpdateProvider<T> where T : IDatabaseUpdate
{
	#region Fields

	private readonly T _updateObject;

	#endregion

	#region Construction

	public DatabaseUpdateProvider(T updateObject)
	{
		this._updateObject = updateObject;
	}

	#endregion

	#region Private

	/// <summary>
	/// Null values become DBNull.Value.
	/// </summary>
	private static void AddParameter(IDbCommand command, string name, object value)
	{
		IDataParameter parameter = command.CreateParameter();
		parameter.ParameterName = name;
		parameter.Value = value ?? DBNull.Value;
		command.Parameters.Add(parameter);
	}

	/// <summary>
	/// A failure in any step, in the version check or in the commit rolls back all steps and
	/// rethrows; otherwise the method returns true.
	/// </summary>
	private bool ExecuteUpdates(IList<Updater> updates)
	{
		using (var connection = this._updateObject.GetConnection())
		{
			IDbTransaction transaction = connection.BeginTransaction();
			IDbCommand command = connection.CreateCommand();

			try
			{
				command.Connection = connection;
				command.Transaction = transaction;

				foreach (Updater updater in updates)
				{
					//Skript
					if (updater.IsSkript)
					{

						// For SQL Server Compact, scripts are split at a semicolon followed by a
						// line break, and the remaining line breaks are removed. For SqlClient,
						// the script is split at each "GO". Scripts for other providers are not
						// run, but the version row is still advanced.
						if (this._updateObject.ProviderName.StartsWith("System.Data.SqlServerCe", StringComparison.CurrentCulture))
						{
							foreach (string str in Regex.Split(updater.Skript, ";\r\n"))
							{
								string commandText = str.Replace("\r\n", "");
								if (!string.IsNullOrEmpty(commandText))
								{
									command.CommandText = commandText;
									command.ExecuteNonQuery();
								}
							}
						}
						else if (this._updateObject.ProviderName == "System.Data.SqlClient")
						{
							foreach (string str in Regex.Split(updater.Skript, "GO"))
							{
								string commandText = str.Replace("GO", "");
								if (!string.IsNullOrEmpty(commandText))
								{
									command.CommandText = commandText;
									command.ExecuteNonQuery();
								}
							}
						}
					}
					else
					{
						// Method steps are looked up by name on the update object and invoked with
						// the shared command and the provider name, so they run inside the same
						// transaction.
						MethodInfo method = this._updateObject
							.GetType()
							.GetMethod(updater.Method);
						object[] parameters = { command, this._updateObject.ProviderName };
						method.Invoke(this._updateObject, parameters);
					}
					// A method step receives this command and may have added parameters, so they
					// are cleared before the version update.
					command.Parameters.Clear();
					command.CommandText = "UPDATE [Version] SET [Version] = @versionTo WHERE [Modul] = 'Datenbank' AND [Version] = @versionFrom";
					AddParameter(command, "@versionTo", updater.VersionTo);
					AddParameter(command, "@versionFrom", updater.VersionFrom);
					// The update matches only while the row still holds VersionFrom, so exactly
					// one changed row confirms the steps run in chain order; otherwise everything
					// rolls back.
					if (command.ExecuteNonQuery() != 1)
					{
						throw new InvalidOperationException("Versionsnummer inkorrekt, falsches Datenbankupdate!");
					}
					command.Parameters.Clear();
				}

				this.UpdateVersionhistorie(updates, command);

				transaction.Commit();
			}
			catch
			{
				transaction.Rollback();
				throw;
			}

			if (command.Connection != null)
			{
				command.Connection.Close();
			}
		}

		return true;
	}

	/// <summary>
	/// Records one row spanning the whole run, from the first step's VersionFrom to the last step's
	/// VersionTo. Errors here are swallowed, so the updates still commit without a history entry.
	/// If the entry assembly is unavailable, the version falls back to 0.0.0.0.
	/// </summary>
	private void UpdateVersionhistorie(IList<Updater> updates, IDbCommand cmd)
	{
		if (updates.Any())
		{
			try
			{
				string assemblyVersion;
				try
				{
					assemblyVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
				}
				catch (Exception)
				{
					assemblyVersion = "0.0.0.0";
				}

				string vonVersion = updates.First().VersionFrom;
				string nachVersion = updates.Last().VersionTo;
				string produkt = this._updateObject.ProductName;

				cmd.CommandText =
					"INSERT INTO [Versionshistorie] " +
					"([VonVersion], [NachVersion], [UpdateDatum], [Produkt], [ProgrammVersion]) " +
					"VALUES (@vonVersion, @nachVersion, @datum, @produkt, @programmVersion)";

				AddParameter(cmd, "@vonVersion", vonVersion);
				AddParameter(cmd, "@nachVersion", nachVersion);

				IDataParameter dateParameter = cmd.CreateParameter();
				dateParameter.ParameterName = "@datum";
				dateParameter.Value = DateTime.Now;
				cmd.Parameters.Add(dateParameter);

				AddParameter(cmd, "@produkt", produkt);
				AddParameter(cmd, "@programmVersion", assemblyVersion);

				cmd.ExecuteNonQuery();
			}
			catch (Exception)
			{
				// Fehler beim Anlegen der Versionshistorie. Wir ignorieren den Fehler.
			}
		}
	}

	#endregion

	#region Methods

	public bool UpdateDatabase()
	{
		IList<Updater> updates = this._updateObject.IdentifyUpdates();
		if (updates == null)
		{
			return true; // values the same, do nothing
		}

		return this.ExecuteUpdates(updates);
	}

	public bool Update
	{
		get
		{
			IList<Updater> updates = this._updateObject.IdentifyUpdates();
			return ((updates != null) && (updates.Count > 0));
		}
	}

	public bool MajorUpgrade
	{
		get
		{
			this._updateObject.IdentifyUpdates();
			return this._updateObject.IsMajorUpgrade;
		}
	}

	public bool CompactDatabase
	{
		get
		{
			this._updateObject.IdentifyUpdates();
			return this._updateObject.CompactDatabase;
		}
	}
	#endregion

}
