namespace MINEVEX.DeploymentCore.Facade.Descent.Commands
{
    /// <summary>
    /// Values follow declaration order, so add new members only at the end.
    /// </summary>
    public enum AddressInvalidityReason
    {
        IPAddressFormat,
        NetworkMaskValue,
        DomainNameFormat,
        IPAddressesRangeTooLarge
    }
}
