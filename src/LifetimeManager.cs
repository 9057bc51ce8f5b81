namespace Rendazo.ApplicationModel;

using Microsoft.Practices.Unity;

/// <summary>
/// Lässt den im Container registrierten Wert auf alle Fälle anschließend aus dem Lifetime-Manager auslesen.
/// Hiermit ist sichergestellt, dass der zuletzt registerierte Wert wirklich zurückgegeben wird.
/// </summary>
public class LifetimeManager : ContainerControlledLifetimeManager
{
	/// <summary>
	/// Only the call to GetValue matters here, not its result. It has to run before the base stores
	/// the new value.
	/// </summary>
	protected override void SynchronizedSetValue(object newValue)
	{
		base.GetValue();
		base.SynchronizedSetValue(newValue);
	}
}
