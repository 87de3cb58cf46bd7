using System;

namespace MINEVEX.Valkyrie
{	
	/// <summary>
	/// Event args for Valkyrie async analysis progress.
	/// </summary>
	public class ValkyrieAnalyzeProgressChangedEventArgs<T> : EventArgs
	{		
		/// <summary>
		/// Set independently of ProgressInfo.Percentage; callers pass an already rounded integer
		/// that may not match it.
		/// </summary>
		public int Percent { get; }

		public ProgressInfo<T> ProgressInfo { get; }
		/// <summary>
		/// Returns true when this event args should only update progress, not handle any other things.
		/// </summary>
		public bool IsUpdate { get; }
		
		public ValkyrieAnalyzeProgressChangedEventArgs(int percent, ProgressInfo<T> progressInfo, bool isUpdate = false)
		{
			Percent = percent;
			ProgressInfo = progressInfo;
			IsUpdate = isUpdate;
		}
	}
}
