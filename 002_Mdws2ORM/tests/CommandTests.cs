/*
 * Checks the low-level pieces against a stub service read from data.dat: the FileMan RPCs it
 * answers, splitting caret-delimited result lines, building field parameters, filling an entity
 * from an entry, and converting FileMan dates. The expected values are fixed, so the tests depend
 * on that data file.
 */
using System;
using System.Linq;
using Mdws2ORM.Exceptions;
using Mdws2ORM.Impl;
using Mdws2ORM.Maps.BaseFields;
using Mdws2ORM.RpcQueries;
using Mdws2ORM.RpcQueries.Commands.Util;
using MdwsQuerySvc;
using Xunit;

namespace Mdws2ORM.Tests
{
    public class CommandTests
    {
        private readonly QuerySvcStub client = new QuerySvcStub("data.dat");

        [Fact]
        public void RunsTheFileManRpcs()
        {
            // Results come as lines of file^IEN^field^value. With number 2 only two entries
            // return, ADAMS before JONES, and a field with no value still gives a line ending in a
            // caret.
            Assert.Equal("2^3^.01^ADAMS,AL\n2^3^1901^\n2^2^.01^JONES,MARY\n2^2^1901^0\n",
                client.LIST_DIC("2", "", "@;.01;1901;", "IP", "2").results[0].text);
            Assert.Equal("2.01^1^.01^JONES,BOB\n", client.LIST_DIC("2.01", ",2,", "@;.01;").results[0].text);
            Assert.Equal("1^SMITH,JOHN^M\n", client.FIND_DIC("2", ".01;.02;", "SMITH").results[0].text);
            // With the X flag the search text SMITH finds nothing, so the result text is empty.
            Assert.Equal("", client.FIND_DIC("2", ".01;", "SMITH", flags: "X").results[0].text);
            Assert.Equal("2^1^.01^SMITH,JOHN\n2^1^1^First line\n2^1^1^Second line\n",
                client.GETS_DIQ("2", "1,", ".01;1;", "I").results[0].text);
            // An unknown file yields a fault whose faultstring carries the message, instead of
            // results.
            Assert.Equal("File #7 does not exist.", client.GETS_DIQ("7", "1,", ".01;").fault.faultstring);
        }

        [Fact]
        public void ParsesLinesWithAValueOverSeveralLines()
        {
            var lines = TextParser.GetLines("2^1^.01^SMITH,JOHN\n2^1^1^First line\n2^1^1^^Second^line\n").ToList();

            Assert.Equal(new[] { ".01", "1", "1" }, lines.Select(s => s.Field));
            Assert.Equal(new[] { "SMITH,JOHN", "First line", "" }, lines.Select(s => s.Value));
            Assert.All(lines, s => Assert.Equal("2:1", s.File + ":" + s.Ien));
        }

        [Fact]
        public void MakesTheFieldsParameters()
        {
            var factory = new FieldsParamFactory();

            // List fields start with @; and get fields do not; each field number ends with a
            // semicolon.
            Assert.Equal("@;.01;2;", factory.MakeListFieldsParam(new[] { ".01", "2" }));
            Assert.Equal(".01;2;", factory.MakeGetFieldsParam(new[] { ".01", "2" }));
        }

        [Fact]
        public void PopulatesFieldsByFieldNumber()
        {
            var person = new Person("1");
            // The fields are out of order and end with a default field, yet Name and Remarks still
            // land, so the match goes by field number.
            var entry = new Entry("2", "1", new[] { new Entry.Field("1", "REMARK"), new Entry.Field(".01", "SMITH,JOHN"), default(Entry.Field) });
            IFieldMap<Person>[] maps =
            {
                new FieldMap<Person>(".01", (p, v) => p.Name = v),
                new FieldMap<Person>(".02", (p, v) => p.RoomBed = v),
                new FieldMap<Person>("1", (p, v) => p.Remarks = v),
            };

            Translator.PopulateFields(null, person, entry, maps);

            Assert.Equal(new[] { "SMITH,JOHN", "", "REMARK" }, new[] { person.Name, person.RoomBed, person.Remarks });
            // An exception thrown inside a map action comes back as MdwsException, whose message
            // names the failing field.
            var exp = Assert.Throws<MdwsException>(() => Translator.PopulateFields(null, person, entry,
                new IFieldMap<Person>[] { new FieldMap<Person>("1", (p, v) => { throw new InvalidOperationException(); }) }));
            Assert.Equal("Field='1'", exp.Message);
            // By position, a field out of place fails instead of leaving the entity half filled.
            Assert.Throws<DataException>(() => Translator.PopulateFields(null, person, entry, maps.Cast<BaseFieldMap<Person>>().ToArray()));
        }

        [Fact]
        public void ConvertsFileManDates()
        {
            // FileMan years count from 1700: 3240115 is 324 + 1700 = 2024, January 15, and .143005
            // is 14:30:05.
            Assert.Equal(new DateTime(2024, 1, 15, 14, 30, 5), Translator.GetFMDT("3240115.143005"));
            Assert.Equal(new DateTime(1999, 12, 31), Translator.GetFMDT("2991231"));
            Assert.Null(Translator.GetFMDT(""));
            foreach (string malformed in new[] { "324011", "3241315", "3240115.25" })
            {
                var exp = Assert.Throws<MdwsException>(() => Translator.GetFMDT(malformed));
                Assert.Equal("Invalid FileMan date format.", exp.Message);
                Assert.IsType<FormatException>(exp.InnerException);
            }
        }
    }
}
