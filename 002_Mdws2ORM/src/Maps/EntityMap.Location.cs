/*
 * Adds to the entity map a Location string that every concrete map must supply.
 */
using Mdws2ORM.Core;
using Mdws2ORM.Maps.BaseFields;

namespace Mdws2ORM.Maps
{
    public abstract partial class EntityMap<T> : BaseEntityMap<T> where T : class
    {
        protected EntityMap()
        {
        }

        public abstract string Location { get; }
    }
}
