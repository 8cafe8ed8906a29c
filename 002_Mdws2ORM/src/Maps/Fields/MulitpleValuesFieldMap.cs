using Mdws2ORM.Maps.SingleMaps;
using System;

namespace Mdws2ORM.Maps.Fields
{
    /// <summary>
    /// A multiple whose entries each hold a pointer to V in their .01 field; the number given names
    /// the sub-file. Each entity pointed to goes to the action.
    /// </summary>
    public class MulitpleValuesFieldMap<T, V> : MultipleFieldMap<T, Container<V>> where T : class where V : class
    {
        public MulitpleValuesFieldMap(string fieldNo, Action<T, V> mapPointer)
            : base(fieldNo,
                (parent, items) =>
                {
                    foreach (var item in items)
                        if (item.Item != null)
                            mapPointer(parent, item.Item);
                },
                SingleMapFactory.MakeSubEntityMap(
                    new PointerToFileFieldMap<Container<V>, V>(".01", null, SingleMapFactory.GetMapAction<V>()),
                    fieldNo))
        {
        }
    }
}
