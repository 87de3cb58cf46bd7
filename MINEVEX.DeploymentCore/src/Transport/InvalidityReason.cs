namespace MINEVEX.DeploymentCore.Transport
{
    /// <summary>
    /// Values follow declaration order, so add new members at the end.
    /// </summary>
    public enum InvalidityReason
    {
        InvalidSubnetMask,
        TooManyAddressesInRange,
        InvalidHostName
    }
}
