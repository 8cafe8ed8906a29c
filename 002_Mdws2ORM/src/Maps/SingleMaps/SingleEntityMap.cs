/*
 * Entity map for a single field that wraps each value in a Container created with its IEN. The
 * file name given to the constructor is also the default config key. MapFields registers only the
 * supplied field map, and Location is returned as passed.
 */
using Mdws2ORM.Core;
using Mdws2ORM.Maps.BaseFields;

namespace Mdws2ORM.Maps.SingleMaps
{
    public class SingleEntityMap<V> : EntityMap<Container<V>>
    {
        private readonly string file;

        private readonly string location;

        private readonly BaseFieldMap<Container<V>> fieldMap;

        public SingleEntityMap(BaseFieldMap<Container<V>> fieldMap, string file, string location):base()
        {
            this.file = file;
            this.location = location;
            this.fieldMap = fieldMap;
        }

        public override string File { get { return file; } }

        protected override void MapFields() { Map(fieldMap); }

        public override Container<V> NewEntity(string ien) { return new Container<V>(ien); }

        public override string Location { get { return location; } }

        public override string DefaultConfigKey { get { return file; } }
    }
}
