using Mdws2ORM.Core;

namespace Mdws2ORM.Maps.BaseFields
{
    /// <summary>
    /// Maps a multiple field: the entries of its sub-file under the parent are read by a query of
    /// their own.
    /// </summary>
    public abstract class BaseMultipleFieldMap<T> where T : class
    {
        protected BaseMultipleFieldMap(string field)
        {
            Field = field;
        }

        public string Field { get; private set; }

        /// <summary>
        /// No-op by default; override when the field needs the mediator.
        /// </summary>
        public virtual void Init(InitMapMediator initMediator)
        {
        }

        /// <param name="iens">The IENS that lists the parent's sub-entries, for example ",12,".</param>
        public abstract void Map(IEntityQuery query, T parent, string iens);
    }
}
