using Mdws2ORM.Core;

namespace Mdws2ORM.Maps.BaseFields
{
    /// <summary>
    /// Maps the value of one FileMan field onto an entity.
    /// </summary>
    public interface IFieldMap<T>
    {
        string Field { get; }

        void MapVistAValueToObject(IEntityQuery query, T entity, string value);
    }
}
