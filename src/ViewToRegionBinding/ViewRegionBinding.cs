namespace Rendazo.ApplicationModel.ViewToRegionBinding;

/// <summary>
/// Plain data pairing a view with its region name. Neither value is checked here.
/// </summary>
public class ViewRegionBinding
{
	/// <summary>
	/// Region-Name der View
	/// </summary>
	public string RegionName { get; set; }

	/// <summary>
	/// View-Instanz
	/// </summary>
	public object View { get; set; }

	/// <summary>
	/// Mit dieser Einstellung wird die View aus der Region entfernt wenn sie nicht aktiv ist.
	/// Eignet sich für Views die von einander abhängen, damit sie nicht zirkulär von einander abhängen
	/// </summary>
	public bool RemoveOnDeactivate { get; set; }
}
