/*
 * Immutable, serializable pair of the kind of change and the business object it refers to.
 */
namespace MINEVEX.Common
{
using System;

/// <summary>
/// Binary serialization also serializes ChangedItem, so the object stored there must be
/// serializable as well.
/// </summary>
[Serializable]
public class ChangesTrackingItem : IChangesTrackingItem
{
    #region Constructors and Destructors

    public ChangesTrackingItem(ChangeType type, IBusinessObject changed)
    {
        this.ChangeType = type;
        this.ChangedItem = changed;
    }

    #endregion
    #region Public Properties

    public ChangeType ChangeType { get; }

    public IBusinessObject ChangedItem { get; }

    #endregion
}
}
