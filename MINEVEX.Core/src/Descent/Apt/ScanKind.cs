/*
 * Kinds of Apt scan, with explicit values 0, 1 and 2 pinned to the members.
 */
namespace MINEVEX.Core.Descent.Apt
{
    public enum ScanKind
    {
        Quick = 0,
        Full = 1,
        Custom = 2
    }
}
