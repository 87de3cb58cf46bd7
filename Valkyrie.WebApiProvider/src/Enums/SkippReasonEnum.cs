namespace Valkyrie.WebApiProvider.Enums
{
	/// <summary>
	/// Why a file was not analysed.
	/// </summary>
	public enum SkippReasonEnum
	{
		Unknown,
		OperationCanceled,
		InvalidUserName,
		FileNotFound,
		VConnectionFailed,
		SubmissionNotAllowed,
	}
}
