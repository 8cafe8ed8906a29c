/*
 * Reads VistA data through the ORM from the data file named by the second argument, over the DDR
 * or RPC query path named by the first argument in any letter case. The four maps are added to the
 * session factory before Initialize, and then one session for a single site serves every read. It
 * lists the wards with each division resolved through its pointer, gets room-bed 1 with its
 * WARD(S) multiple filled into Wards, and lists that multiple's entries directly. An MdwsException
 * is printed and gives exit code 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BMS.VistaIntegration.Data;
using Mdws2ORM;
using Mdws2ORM.Maps;
using Mdws2ORM.SessionFactory;
using Mdws2ORM.SessionFactory.Concrete;
using MdwsQuerySvc;

namespace Mdws2ORMExample
{
    public class Division { public string Ien; public string Name; }

    public class Ward { public string Ien; public string Name; public Division Division; }

    /// <summary>
    /// Wards is filled from the entries of the multiple when a room-bed is mapped.
    /// </summary>
    public class RoomBed { public string Ien; public string Name; public string Description; public List<RoomBedWard> Wards; }

    /// <summary>An entry of the room-bed's WARD(S) multiple: the ward that can assign the bed.</summary>
    public class RoomBedWard { public string Ien; public RoomBed RoomBed; public Ward Ward; }

    public class DivisionMap : BaseEntityMap<Division>
    {
        public override string File { get { return "40.8"; } }
        public override Division NewEntity(string ien) { return new Division { Ien = ien }; }
        protected override void MapFields() { MapFreeText(".01", (d, v) => d.Name = v); }
    }

    public class WardMap : BaseEntityMap<Ward>
    {
        public override string File { get { return "42"; } }
        public override Ward NewEntity(string ien) { return new Ward { Ien = ien }; }
        protected override void MapFields()
        {
            MapFreeText(".01", (w, v) => w.Name = v);
            // The pointer value becomes a Division entity, and the example prints its Name for
            // each ward.
            MapPointerToFile<Division>(".015", null, (w, d) => w.Division = d);
        }
    }

    public class RoomBedMap : BaseEntityMap<RoomBed>
    {
        public override string File { get { return "405.4"; } }
        public override RoomBed NewEntity(string ien) { return new RoomBed { Ien = ien }; }
        protected override void MapFields()
        {
            MapFreeText(".01", (b, v) => b.Name = v);
            MapFreeText(".2", (b, v) => b.Description = v);
            // Each entry of the multiple is read through RoomBedWardMap, and ToList copies the
            // entries into the bed's list.
            MapMultiple<RoomBedWard>("100", (b, wards) => b.Wards = wards.ToList());
        }
    }

    public class RoomBedWardMap : SubEntityMapWithParent<RoomBedWard, RoomBed>
    {
        public override string File { get { return "405.41"; } }
        public override RoomBedWard NewEntity(string ien) { return new RoomBedWard { Ien = ien }; }
        protected override void MapFields() { MapPointerToFile<Ward>(".01", null, (s, w) => s.Ward = w); }
        /// <summary>
        /// Links each sub-entry back to the room-bed it was read under; the last loop prints
        /// entry.RoomBed.Name through it.
        /// </summary>
        protected override void SetParent(RoomBedWard entity, RoomBed parent) { entity.RoomBed = parent; }
    }

    /// <summary>
    /// Lists the wards and gets a room-bed, with its wards, from a data file through the MDWS
    /// stand-in: Mdws2ORMExample RunRpc|DDR data-file
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var method = (QueryMethods)Enum.Parse(typeof(QueryMethods), args[0], true);
            // Any method other than DDR gets the RPC factory.
            MdwsSessionFactory factory = method == QueryMethods.DDR ? (MdwsSessionFactory)new DdrSessionFactory() : new RpcSessionFactory();
            factory.Add(new DivisionMap());
            factory.Add(new WardMap());
            factory.Add(new RoomBedMap());
            factory.Add(new RoomBedWardMap());
            factory.Initialize();
            ISession session = factory.CreateSession(new QuerySvcStub(args[1]), new VistASite("EXAMPLE", "500"));
            try
            {
                foreach (var item in session.List<Ward>(new ListParam()))
                    Console.WriteLine("Ward {0}: {1}, division {2}", item.Entity.Ien, item.Entity.Name, item.Entity.Division.Name);

                RoomBed bed = session.Get<RoomBed>(GetParamBuilder.DefaultParam, "1");
                Console.WriteLine("Room-bed {0}: {1} ({2}), assigned by {3}", bed.Ien, bed.Name, bed.Description,
                    string.Join(", ", bed.Wards.Select(s => s.Ward.Name)));

                // ",1," is the IENS that lists the sub-entries of top-level entry 1, as
                // MakeListIens builds it: "1" + "," + "" gives "1,", and a leading comma gives
                // ",1,".
                foreach (var entry in session.GetSubEntities<RoomBedWard, RoomBed>(new ListParam(), bed, ",1,"))
                    Console.WriteLine("Room-bed {0} ward entry {1}: {2}", entry.RoomBed.Name, entry.Ien, entry.Ward.Name);
                return 0;
            }
            catch (MdwsException exp)
            {
                // Only MdwsException is caught; any other exception leaves Main.
                Console.Error.WriteLine(exp);
                return 1;
            }
        }
    }
}
