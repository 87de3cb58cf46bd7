using System;

namespace UFH.Application.Models
{
    /// <summary>
    /// Represents a command change step context.
    /// </summary>
    public class ChangeStepCommandContext
    {
        /// <summary>
        /// Gets or sets the step index.
        /// </summary>
        /// <value>
        /// The step index.
        /// </value>
        public int Step { get; set; }
        /// <summary>
        /// Gets or sets the Completed action.
        /// </summary>
        /// <value>
        /// The Completed action.
        /// </value>
        public Action<ChangeStepCommandContext> Completed { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether cancel.
        /// </summary>
        /// <value>
        /// <c>true</c> if cancel; otherwise, <c>false</c>.
        /// </value>
        public bool Cancel { get; set; }

        public bool IsNext { get; set; }

        /// <summary>
        /// Raises the Completed event.
        /// </summary>
        public void RaiseCompleted()
        {
            // Completed is optional. With no handler attached, raising does nothing.
            if (Completed != null)
            {
                Completed(this);
            }
        }

        /// <summary>
        /// Determines whether [is forward] [the specified current step].
        /// </summary>
        /// <param name="currentStep">The current step.</param>
        /// <returns>
        ///   <c>true</c> if [is forward] [the specified current step]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsForward(int currentStep)
        {
            // The comparison is strict, so a request for the current step is neither forward nor
            // backward. For example, with current 2, Step 3 is forward and Step 2 is not.
            return Step > currentStep;
        }

        /// <summary>
        /// Determines whether [is backward] [the specified current step].
        /// </summary>
        /// <param name="currentStep">The current step.</param>
        /// <returns>
        ///   <c>true</c> if [is backward] [the specified current step]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsBackward(int currentStep)
        {
            // Mirrors IsForward. With current 2, Step 1 is backward, and Step 2 makes both methods
            // return false.
            return currentStep > Step;
        }
    }
}
