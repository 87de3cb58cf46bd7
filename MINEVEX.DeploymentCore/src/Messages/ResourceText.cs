using System;
using System.Resources;

namespace MINEVEX.DeploymentCore.Messages
{
    /// <summary>
    /// A text from a message source: a resource looked up when the text is shown, or, when built
    /// with the constructor, the literal text itself.
    /// </summary>
    public sealed class ResourceText : IEquatable<ResourceText>
    {
        public static readonly ResourceText Empty = new ResourceText("null", string.Empty);

        private readonly ResourceManager _resourceManager;

        public ResourceText(string source, string text)
        {
            Source = source;
            Text = text;
        }

        internal ResourceText(string source, string resourceId, ResourceManager resourceManager) : this(source, resourceId)
        {
            _resourceManager = resourceManager;
        }

        public string Source { get; }

        /// <summary>
        /// The literal text, or the resource's name.
        /// </summary>
        public string Text { get; }

        public override string ToString()
        {
            return _resourceManager == null ? Text : _resourceManager.GetString(Text) ?? Text;
        }

        public bool Equals(ResourceText other)
        {
            return other != null && Source == other.Source && Text == other.Text && _resourceManager == other._resourceManager;
        }

        public override bool Equals(object obj) => Equals(obj as ResourceText);

        public override int GetHashCode() => HashCode.Combine(Source, Text);
    }
}
