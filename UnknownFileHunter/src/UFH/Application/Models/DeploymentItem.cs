using System;

namespace UFH.Application.Models
{
    /// <summary>
    /// Implements a deployment item.
    /// </summary>
    public class DeploymentItem : DomainObject
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the target uid.
        /// </summary>
        /// <value>
        /// The target uid.
        /// </value>
        public Guid TargetUid { get; set; }
        /// <summary>
        /// Gets or sets the ip address.
        /// </summary>
        /// <value>
        /// The ip address.
        /// </value>
        public string IPAddress { get; set; }
        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public string Status { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is online.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is online; otherwise, <c>false</c>.
        /// </value>
        public bool IsOnline { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is local computer.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is local computer; otherwise, <c>false</c>.
        /// </value>
        public bool IsLocalComputer { get; set; }

        /// <summary>
        /// The item's text form is its Name, for example when a control shows it without a
        /// template. This returns null while Name is unset.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
