namespace Rendazo.ApplicationModel.Update.Attributes;

using System;

/// <summary>
/// Marks a public method or script field as the update step from one database version to the next
/// for one application version.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Field)]
public sealed class UpdateInfoAttribute : Attribute
{
	public UpdateInfoAttribute(string versionFrom, string versionTo, string anwendung)
	{
		this.VersionFrom = versionFrom;
		this.VersionTo = versionTo;
		this.Anwendung = anwendung;
	}

	public string VersionFrom { get; }

	public string VersionTo { get; }

	public string Anwendung { get; }
}
