namespace GARRETRA.EG.AddIns.Management
{
	/// <summary>
	/// Which registries AddInRegistry.Read loads: Shared is the one shipped with the program,
	/// Private adds the user's own add-ins from the application data folder.
	/// </summary>
	public enum Registry
	{
		Shared,
		Private
	}
}
