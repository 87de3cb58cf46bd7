using System.Net;

namespace Valkyrie.WebApiProvider
{
	/// <summary>
	/// The proxy every request to the services goes through; null means the system's.
	/// </summary>
	public static class ProxySettings
	{
		public static IWebProxy Proxy { get; set; }
	}
}
