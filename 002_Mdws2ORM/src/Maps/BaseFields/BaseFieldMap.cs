/*
 * Base for mapping one named field's string value onto an entity. Subclasses implement Map,
 * MapVistAValueToObject forwards to it, and by default FetchGetOnly is false and Init does
 * nothing.
 */
using Mdws2ORM.Core;

namespace Mdws2ORM.Maps.BaseFields
{
    public abstract class BaseFieldMap<T> : IFieldMap<T> where T : class
    {
        protected BaseFieldMap(string field)
        {
            Field = field;
        }

        public virtual bool FetchGetOnly { get { return false; } }

        public virtual void Init(InitMapMediator initMediator)
        {

        }

        public string Field { get; private set; }

        public abstract void Map(IEntityQuery query, T entity, string value);

        public void MapVistAValueToObject(IEntityQuery query, T entity, string value)
        {
            Map(query, entity, value);
        }
    }
}
