/*
 * Test entities and the maps that bind each one to a file number, with each field number tied to a
 * setter lambda. PersonMap reaches the other types: pointer fields to Ward and to file "40.8", a
 * variable pointer, and multiples read through ContactMap (sub-file "2.01") and a string
 * sub-entity map ("2.02"). WardMap is built on EntityMap instead and supplies its own Location and
 * DefaultConfigKey. MissingMap reuses Division with file "999".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mdws2ORM.Maps;
using Mdws2ORM.Maps.SingleMaps;

namespace Mdws2ORM.Tests
{
    public class Person
    {
        /// <summary>
        /// WardIen and RoomBed keep the raw pointer values; Ward and OtherWard hold the resolved
        /// Ward entities.
        /// </summary>
        public string Ien, Name, WardIen, RoomBed, Remarks, OnGetOnly, OnList, InstitutionIen, DivisionName;
        public char Sex;
        public DateTime Born;
        public int Age;
        public bool Veteran;
        public Ward Ward, OtherWard;
        public List<Contact> Contacts;
        public List<string> Aliases;
        /// <summary>
        /// Person has no parameterless constructor, so PersonMap.NewEntity builds it from the IEN.
        /// </summary>
        public Person(string ien) { Ien = ien; }
    }

    public class Contact { public string Ien, Name; public Person Person; }

    public class Ward
    {
        public string Ien, Name;
        public int Beds;
        public char Mode;
        public DateTime Opened;
        /// <summary>
        /// Both lists start empty because WardMap's setters call Add on them; left null, those
        /// setters would throw. Person's lists need no initializer, since they are assigned whole
        /// via ToList.
        /// </summary>
        public List<Division> Divisions = new List<Division>();
        public List<string> Items = new List<string>();
    }

    public class Division { public string Ien, Name; }

    public class RoomBed { public string Ien, Name; public Ward Ward; }

    public class PersonMap : BaseEntityMap<Person>
    {
        public override string File { get { return "2"; } }
        public override Person NewEntity(string ien) { return new Person(ien); }
        protected override void MapFields()
        {
            MapFreeText(".01", (p, v) => p.Name = v);
            MapSetOfCodes(".02", (p, v) => p.Sex = v);
            MapDateTime(".03", (p, v) => p.Born = v);
            MapNumericInt(".033", (p, v) => p.Age = v);
            MapBoolean("1901", (p, v) => p.Veteran = v);
            // Field ".1" gets two setters: the first receives the raw value into WardIen, the
            // second receives a Ward entity into Ward.
            MapPointerToFile<Ward>(".1", (p, v) => p.WardIen = v, (p, w) => p.Ward = w);
            MapPointerToFile(".104", (p, v) => p.RoomBed = v);
            // No raw-value setter is given (null), so only DivisionName is set, through a string
            // entity map on file "40.8" at location "DG(40.8,".
            MapPointerToFileSingle<string>(".105", null, (p, v) => p.DivisionName = v,
                SingleMapFactory.MakeStringEntityMap("40.8", "DG(40.8,"));
            // Only ".3" passes getFetchOnly: true; ".35" keeps the default, so the two fields can
            // be told apart by which of OnGetOnly and OnList gets filled.
            MapComputed(".3", (p, v) => p.OnGetOnly = v, getFetchOnly: true);
            MapComputed(".35", (p, v) => p.OnList = v);
            MapWordProcessing("1", (p, v) => p.Remarks = v);
            // Values under "DIC(4," go to InstitutionIen; the Ward fetch item passes null for its
            // location and fills OtherWard.
            MapVariablePointer("2", MakeVariablePointerItems()
                .Add("DIC(4,", (p, v) => p.InstitutionIen = v)
                .AddFetch<Ward>(null, (p, w) => p.OtherWard = w));
            MapMultiple<Contact>("3", (p, v) => p.Contacts = v.ToList());
            MapMultipleSingle<string>("4", (p, v) => p.Aliases = v.ToList(), SingleMapFactory.MakeStringSubEntityMap("2.02"));
        }
    }

    public class ContactMap : SubEntityMapWithParent<Contact, Person>
    {
        public override string File { get { return "2.01"; } }
        public override Contact NewEntity(string ien) { return new Contact { Ien = ien }; }
        protected override void MapFields() { MapFreeText(".01", (c, v) => c.Name = v); }
        /// <summary>
        /// Links each Contact back to the Person it was read under.
        /// </summary>
        protected override void SetParent(Contact entity, Person parent) { entity.Person = parent; }
    }

    /// <summary>The contacts, read by one get each after a list of their IENs.</summary>
    public class ContactByGetMap : ContactMap
    {
        /// <summary>
        /// Returns false where ContactMap keeps the inherited value.
        /// </summary>
        public override bool SubEntityIenInList { get { return false; } }
    }

    /// <summary>Built on EntityMap's own helpers.</summary>
    public class WardMap : EntityMap<Ward>
    {
        public override string File { get { return "42"; } }
        public override string Location { get { return "DIC(42,"; } }
        public override string DefaultConfigKey { get { return "42"; } }
        public override Ward NewEntity(string ien) { return new Ward { Ien = ien }; }
        public WardMap() { postMapActions = new List<Action<Ward, string>>(); }
        protected override void MapFields()
        {
            // Every Items entry carries a prefix ("action ", "institution ", "ward "), so a test
            // can tell which mapping added it.
            MapAction((w, v) => w.Items.Add("action " + v));
            MapField(".01", (w, v) => w.Name = v);
            MapField<int>("1", (w, v) => w.Beds = v);
            MapMode<char>("2", (w, v) => w.Mode = v);
            MapField<DateTime>("3", (w, v) => w.Opened = v);
            MapMultipleValuesField<Division>("42.01", (w, d) => w.Divisions.Add(d));
            MapMultipleItemsField<string>("42.02", MakeVariablePointerItems()
                .Add("DIC(4,", (w, v) => w.Items.Add("institution " + v))
                .Add("DIC(42,", (w, v) => w.Items.Add("ward " + v)));
        }
    }

    public class DivisionMap : BaseEntityMap<Division>
    {
        public override string File { get { return "40.8"; } }
        public override Division NewEntity(string ien) { return new Division { Ien = ien }; }
        protected override void MapFields() { MapFreeText(".01", (d, v) => d.Name = v); }
    }

    public class RoomBedMap : BaseEntityMap<RoomBed>
    {
        public override string File { get { return "405.4"; } }
        public override RoomBed NewEntity(string ien) { return new RoomBed { Ien = ien }; }
        protected override void MapFields()
        {
            MapFreeText(".01", (b, v) => b.Name = v);
            // The raw IEN is dropped (null setter); only the Ward entity is kept.
            MapPointerToFile<Ward>(".2", null, (b, w) => b.Ward = w);
        }
    }

    /// <summary>A file the data doesn't hold.</summary>
    public class MissingMap : BaseEntityMap<Division>
    {
        public override string File { get { return "999"; } }
        public override Division NewEntity(string ien) { return new Division { Ien = ien }; }
        protected override void MapFields() { MapFreeText(".01", (d, v) => d.Name = v); }
    }
}
