/*
 * Runs the session end to end against the stub service. Each theory is repeated for the runRpc and
 * DDR query methods, so both paths must give the same entities. The tests cover listing
 * parameters, gets of present and absent entries, each mapped field kind, sub-entities with their
 * parent, per-type caching, dangling pointers and RPC faults. Open builds a fresh factory, stub
 * and session on every call, so no cache carries over between calls.
 */
using System;
using System.Linq;
using BMS.VistaIntegration.Data;
using Mdws2ORM.Exceptions;
using Mdws2ORM.SessionFactory;
using Mdws2ORM.SessionFactory.Concrete;
using MdwsQuerySvc;
using Xunit;

namespace Mdws2ORM.Tests
{
    public class SessionTests
    {
        internal static ISession Open(QueryMethods method)
        {
            // The cast gives both branches of the conditional the common MdwsSessionFactory type.
            MdwsSessionFactory factory = method == QueryMethods.DDR ? (MdwsSessionFactory)new DdrSessionFactory() : new RpcSessionFactory();
            factory.Add(new PersonMap());
            factory.Add(new ContactMap());
            factory.Add(new WardMap());
            factory.Add(new DivisionMap());
            factory.Add(new RoomBedMap());
            factory.Initialize();
            return factory.CreateSession(new QuerySvcStub("data.dat"), new VistASite("TEST", "500"));
        }

        private static string[] Names(ISession session, ListParam listParam)
        {
            return session.List<Person>(listParam).Select(s => s.Entity.Name).ToArray();
        }

        [Theory]
        [InlineData(QueryMethods.RunRpc)]
        [InlineData(QueryMethods.DDR)]
        public void ListsAFileByNumberFromAndPartial(QueryMethods method)
        {
            ISession session = Open(method);

            // A default ListParam returns all three people, in name order.
            Assert.Equal(new[] { "ADAMS,AL", "JONES,MARY", "SMITH,JOHN" }, Names(session, new ListParam()));
            // Number caps the count, From starts after the given value without including it, and
            // Partial keeps names beginning with JO.
            Assert.Equal(new[] { "ADAMS,AL", "JONES,MARY" }, Names(session, new ListParam { Number = "2" }));
            Assert.Equal(new[] { "JONES,MARY", "SMITH,JOHN" }, Names(session, new ListParam { From = "ADAMS,AL" }));
            Assert.Equal(new[] { "JONES,MARY" }, Names(session, new ListParam { Partial = "JO" }));
            // With Index # the list goes by IEN, so From 1 leaves IENs 2 and 3.
            Assert.Equal(new[] { "2", "3" }, session.List<Person>(new ListParam { Index = "#", From = "1" }).Select(s => s.Entry.Ien));
        }

        [Theory]
        [InlineData(QueryMethods.RunRpc)]
        [InlineData(QueryMethods.DDR)]
        public void GetsAnEntryByIenOrNullWhenAbsent(QueryMethods method)
        {
            ISession session = Open(method);

            Assert.Equal("JONES,MARY", session.Get<Person>(GetParamBuilder.DefaultParam, "2").Name);
            // An IEN with no entry gives null rather than an exception.
            Assert.Null(session.Get<Person>(GetParamBuilder.DefaultParam, "42"));
        }

        /// <summary>
        /// Holds one expected value per mapped field of person 1, so the same check serves both a
        /// get and a list. Remarks expects the text lines joined by Environment.NewLine.
        /// </summary>
        private static void AssertEveryField(Person person)
        {
            Assert.Equal('M', person.Sex);
            Assert.Equal(new DateTime(1985, 4, 12, 9, 30, 0), person.Born);
            Assert.Equal(39, person.Age);
            Assert.True(person.Veteran);
            Assert.Equal("1", person.WardIen);
            Assert.Equal("3 NORTH", person.Ward.Name);
            Assert.Equal("301-A", person.RoomBed);
            Assert.Equal("MAIN", person.DivisionName);
            Assert.Equal("ON GET ONLY", person.OnGetOnly);
            Assert.Equal("ON LIST TOO", person.OnList);
            Assert.Equal("First line" + Environment.NewLine + "Second line", person.Remarks);
            Assert.Equal("4 SOUTH", person.OtherWard.Name);
            Assert.Equal(new[] { "SMITH,JANE", "SMITH,JIM" }, person.Contacts.Select(s => s.Name));
            Assert.Equal(new[] { "JOHNNY" }, person.Aliases);
        }

        [Theory]
        [InlineData(QueryMethods.RunRpc)]
        [InlineData(QueryMethods.DDR)]
        public void MapsEveryFieldKindOnGetAndList(QueryMethods method)
        {
            AssertEveryField(Open(method).Get<Person>(GetParamBuilder.DefaultParam, "1"));

            var people = Open(method).List<Person>(new ListParam()).ToDictionary(s => s.Entity.Ien, s => s.Entity);
            AssertEveryField(people["1"]);
            // Persons 2 and 3 expect null pointers and an empty Contacts collection, so entries
            // without those values must still map without failing.
            Assert.False(people["2"].Veteran);
            Assert.Equal("7", people["2"].InstitutionIen);
            Assert.Null(people["2"].OtherWard);
            Assert.Null(people["3"].InstitutionIen);
            Assert.Null(people["3"].OtherWard);
            Assert.Empty(people["3"].Contacts);

            // Ward 1 checks a whole number, a single code character, a date with no time part, and
            // two multiples: one of entities and one of strings.
            Ward ward = Open(method).Get<Ward>(GetParamBuilder.DefaultParam, "1");
            Assert.Equal("3 NORTH", ward.Name);
            Assert.Equal(12, ward.Beds);
            Assert.Equal('M', ward.Mode);
            Assert.Equal(new DateTime(2024, 1, 15), ward.Opened);
            Assert.Equal(new[] { "MAIN" }, ward.Divisions.Select(s => s.Name));
            Assert.Equal(new[] { "ward 2", "institution 4" }, ward.Items);
        }

        [Fact]
        public void RegistersAnEntityMapsPostMapActionsOnce()
        {
            var wardMap = new WardMap();
            var factory = new RpcSessionFactory();
            factory.Add(new DivisionMap());
            factory.Add(wardMap);

            factory.Initialize();
            // Initializing twice still leaves a single list field on the ward map, so what
            // Initialize adds is not added again.
            Assert.Equal("9999999", Assert.Single(wardMap.ListFieldsMap).Field);
            factory.Initialize();
            Assert.Equal("9999999", Assert.Single(wardMap.ListFieldsMap).Field);
        }

        [Theory]
        [InlineData(QueryMethods.RunRpc)]
        [InlineData(QueryMethods.DDR)]
        public void GetsSubEntitiesFromTheListOrOneGetEach(QueryMethods method)
        {
            ISession session = Open(method);
            Person smith = session.Get<Person>(GetParamBuilder.DefaultParam, "1");
            Person jones = session.Get<Person>(GetParamBuilder.DefaultParam, "2");

            // The first call uses the registered Contact map and the second passes
            // ContactByGetMap. Both must return contacts whose Person is the very parent object
            // passed in.
            var listed = session.GetSubEntities<Contact, Person>(new ListParam(), smith, ",1,").ToList();
            var got = session.GetSubEntities<Contact, Person>(new ListParam(), jones, ",2,", new ContactByGetMap()).ToList();

            Assert.Equal(new[] { "SMITH,JANE", "SMITH,JIM" }, listed.Select(s => s.Name));
            Assert.All(listed, s => Assert.Same(smith, s.Person));
            Assert.Equal("JONES,BOB", Assert.Single(got).Name);
            Assert.Same(jones, got[0].Person);
        }

        [Theory]
        [InlineData(QueryMethods.RunRpc)]
        [InlineData(QueryMethods.DDR)]
        public void ListsTheSubEntitiesOfEveryParent(QueryMethods method)
        {
            ISession session = Open(method);
            // JONES,BOB and SMITH,JANE share the sub-IEN 1 under different parents.
            var expected = new[] { "JONES,BOB", "SMITH,JANE", "SMITH,JIM" };

            // Whether the maps are the registered ones or passed in, all three contacts come back
            // in the same order.
            Assert.Equal(expected, session.ListAllSubEntities<Contact, Person>(new ListParam(), new ListParam()).Select(s => s.Entity.Name));
            Assert.Equal(expected, session.ListAllSubEntities<Contact, Person>(new ListParam(), new ListParam(), new ContactMap())
                .Select(s => s.Entity.Name));
            var items = session.ListAllSubEntities<Contact, Person>(new ListParam(), new ListParam(), new ContactMap(), new PersonMap()).ToList();
            Assert.Equal(expected, items.Select(s => s.Entity.Name));
            // Each contact's parent is its own person: 2 for JONES,BOB and 1 for both SMITH
            // contacts, so the shared sub-IEN does not mix them up.
            Assert.Equal(new[] { "2", "1", "1" }, items.Select(s => s.Entity.Person.Ien));
        }

        [Fact]
        public void CachesPerTypeUntilSwitchedOffOrReset()
        {
            ISession session = Open(QueryMethods.RunRpc);
            Func<Person> get = () => session.Get<Person>(GetParamBuilder.DefaultParam, "2");
            Person first = get();

            // The second get returns the cached instance, and a list that finds the same person
            // returns that instance too.
            Assert.Same(first, get());
            Assert.Same(first, session.List<Person>(new ListParam { Partial = "JO" }).Single().Entity);
            // ResetCacheForType and ResetCache each drop the cached person, so the next get builds
            // a new object.
            session.ResetCacheForType<Person>();
            Person second = get();
            Assert.NotSame(first, second);
            session.ResetCache();
            Assert.NotSame(second, get());
            // With caching off for Person, two gets give two objects. Asking this for string,
            // which has no map, throws.
            session.SetCacheForType<Person>(false);
            Assert.NotSame(get(), get());
            Assert.Throws<InvalidOperationException>(() => session.SetCacheForType<string>(true));
        }

        [Fact]
        public void ADanglingPointerThrowsOrIsLeftNull()
        {
            ISession session = Open(QueryMethods.RunRpc);

            // Room-bed 1 points at a ward entry that is not found. RpcStack lists the inner ward
            // get before the room-bed get, compared only up to each first semicolon.
            var exp = Assert.Throws<EntryNotFoundException>(() => session.Get<RoomBed>(GetParamBuilder.DefaultParam, "1"));
            Assert.Equal(new[] { "Get Ward File=42;", "Get RoomBed File=405.4;" },
                exp.RpcStack.Select(s => s.Substring(0, s.IndexOf(';') + 1)));
            // With the switch off, the room-bed still maps and its Ward is left null.
            session.ThrowExceptionWhenReferenceEntityNotFound = false;
            RoomBed bed = session.Get<RoomBed>(GetParamBuilder.DefaultParam, "1");
            Assert.Equal("301-A", bed.Name);
            Assert.Null(bed.Ward);
        }

        [Fact]
        public void AnRpcFaultThrowsRpcErrorException()
        {
            ISession session = Open(QueryMethods.RunRpc);

            // ToList runs the whole listing inside the lambda. On the runRpc path the fault
            // becomes RpcErrorException, carrying the faultstring and one stack entry that spells
            // out every list parameter.
            var exp = Assert.Throws<RpcErrorException>(() => session.List(new ListParam(), new MissingMap()).ToList());
            Assert.Equal("File #999 does not exist.", exp.Message);
            Assert.Equal("List Division File=999;Fields=@;.01;Flags=IP;Number=*;From=;Partial=;Index=;Screen=;Identity=;",
                Assert.Single(exp.RpcStack));
            // The exception's ToString includes the RpcStack section.
            Assert.Contains("RpcStack:", exp.ToString());
        }

        [Fact]
        public void ADdrFaultThrowsQueryFaultExceptionAfterReconnecting()
        {
            ISession session = Open(QueryMethods.DDR);

            // On the DDR path the same fault surfaces as QueryFaultException instead, with the
            // list call as its only stack entry.
            var exp = Assert.Throws<QueryFaultException>(() => session.List(new ListParam(), new MissingMap()).ToList());
            Assert.Equal("File #999 does not exist.", exp.Message);
            Assert.StartsWith("List Division File=999;", Assert.Single(exp.RpcStack));
        }
    }
}
