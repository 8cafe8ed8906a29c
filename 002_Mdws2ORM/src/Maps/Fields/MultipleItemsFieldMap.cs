using Mdws2ORM.Core;
using Mdws2ORM.Maps.BaseFields;
using Mdws2ORM.Maps.SingleMaps;
using System.Collections.Generic;
using System.Linq;

namespace Mdws2ORM.Maps.Fields
{
    /// <summary>
    /// A multiple whose entries each hold a variable pointer in their .01 field; the number given
    /// names the sub-file. Each value is mapped onto the parent by the item for its file.
    /// </summary>
    public class MultipleItemsFieldMap<T> : BaseMultipleFieldMap<T> where T : class
    {
        private readonly SingleSubEntityMap<string> subEntityMap;
        private readonly VariablePointerFieldMap<T> variablePointer;

        public MultipleItemsFieldMap(string fieldNo, IEnumerable<VariablePointerFieldMap<T>.BaseItem> items)
            : base(fieldNo)
        {
            subEntityMap = SingleMapFactory.MakeStringSubEntityMap(fieldNo);
            variablePointer = new VariablePointerFieldMap<T>(".01", items.ToArray());
        }

        public override void Init(InitMapMediator initMediator)
        {
            subEntityMap.Initialize(initMediator);
            variablePointer.Init(initMediator);
        }

        public override void Map(IEntityQuery query, T parent, string iens)
        {
            foreach (var item in query.List(subEntityMap, new ListParam(), iens))
                variablePointer.Map(query, parent, item.Entity.Item);
        }
    }
}
