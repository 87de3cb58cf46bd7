using System.ComponentModel;

namespace Valkyrie.WebApiProvider.Enums
{
	/// <summary>
	/// The service's return_code. Success and NoError are one code, 0.
	/// </summary>
	public enum ErrorCodesEnum
	{
		[Description("Success")]
		Success = 0,

		[Description("No error")]
		NoError = Success,

		[Description("Request executed successfully")]
		SuccessfulyExecutedRequest = 1,

		[Description("The result is not ready yet")]
		ResultLater = 2,
	}
}
