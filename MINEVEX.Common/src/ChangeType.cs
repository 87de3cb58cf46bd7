namespace MINEVEX.Common
{
public enum ChangeType
{
    Changed,

    ItemPropertiesChanged
}
}
