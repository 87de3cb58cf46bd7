namespace Valkyrie.WebApiProvider.Enums
{
	/// <summary>
	/// The verdict the service gives a file. Allow and Pending come with a request to upload it.
	/// </summary>
	public enum ValkyrieVerdict
	{
		Clean,
		Undetected,
		Malware,
		FirstSeen,
		PotentiallyUnwantedApplication,
		Allow,
		Pending,
	}
}
