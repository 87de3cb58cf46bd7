namespace MINEVEX.DAL
{
    /// <summary>
    /// Lets generic repository code read and set keys without knowing each entity's key shape.
    /// </summary>
    public interface IEntity
    {
        object[] EntityKeyValues { get; set; }
        bool EntityKeyValuesAreEmpty { get; }
    }
}
