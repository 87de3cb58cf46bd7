namespace MINEVEX.DeploymentCore
{
    /// <summary>
    /// Each family has one bit in the top byte, matching SystemKind, so
    /// (SystemFamilyKind)(uint)(kind &amp; SystemKind.FamilyMask) gives the family.
    /// </summary>
    public enum SystemFamilyKind : uint
    {
        Unknown = 0,
        Windows = 0x01000000,
        Linux = 0x02000000,
        MacOS = 0x04000000,
        Android = 0x08000000
    }
}
