using System;

namespace UFH.Application.Models
{
    /// <summary>
    /// Represents a command expand context.
    /// </summary>
    public class ExpandCommandContext
    {
        /// <summary>
        /// Gets or sets the DirectoryItem.
        /// </summary>
        /// <value>
        /// The DirectoryItem.
        /// </value>
        public object DirectoryItem { get; set; }
        /// <summary>
        /// Gets or sets the Completed action.
        /// </summary>
        /// <value>
        /// The Completed action.
        /// </value>
        public Action<ExpandCommandContext> Completed { get; set; }
        /// <summary>
        /// Gets or sets the tree item.
        /// </summary>
        /// <value>
        /// The tree item.
        /// </value>
        public object TreeItem { get; set; }

        /// <summary>
        /// Raises the Completed event.
        /// </summary>
        public void RaiseCompleted()
        {
            // Completed is optional. With no handler attached, raising does nothing, so callers
            // can call RaiseCompleted without checking first.
            if (Completed != null)
            {
                // Passes this context back so the handler can read the DirectoryItem and TreeItem
                // it was started with.
                Completed(this);
            }
        }
    }
}
