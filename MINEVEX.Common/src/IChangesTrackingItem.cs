namespace MINEVEX.Common
{
public interface IChangesTrackingItem
{
    ChangeType ChangeType { get; }

    IBusinessObject ChangedItem { get; }
}
}
