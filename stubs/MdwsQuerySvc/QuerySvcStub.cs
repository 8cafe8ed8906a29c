// Stand-in for the MDWS QuerySvc SOAP service, which can't be had: an in-process QuerySvcSoap over
// FileMan-like data read from a file, one value a line: file^iens^field^value. A sub-file entry has
// its parent in its IENS ("1,12," is entry 1 of the sub-file under entry 12); a word-processing
// field repeats its line, one line of text each. It answers the calls the library makes (runRpc
// for DSIC DDR LISTER, DSIC DDR GETS ENTRY DATA and DSIC DDR FINDER, ddrLister, visitSite,
// disconnect), each computed from that data; a file it doesn't hold comes back as a fault. Every
// other member throws NotSupportedException.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Mdws2ORM.QuerySvcService;

namespace MdwsQuerySvc
{
    public class QuerySvcStub : QuerySvcSoap
    {
        // file, then entry IENS, then field number, then the field's lines
        private readonly Dictionary<string, Dictionary<string, Dictionary<string, List<string>>>> files =
            new Dictionary<string, Dictionary<string, Dictionary<string, List<string>>>>();

        public QuerySvcStub(string dataFile)
        {
            foreach (string line in File.ReadAllLines(dataFile).Where(s => s.Trim().Length > 0))
            {
                string[] parts = line.Split(new[] { '^' }, 4);
                string iens = parts[1].TrimEnd(',') + ",";
                if (!files.ContainsKey(parts[0]))
                    files[parts[0]] = new Dictionary<string, Dictionary<string, List<string>>>();
                if (!files[parts[0]].ContainsKey(iens))
                    files[parts[0]][iens] = new Dictionary<string, List<string>>();
                if (!files[parts[0]][iens].ContainsKey(parts[2]))
                    files[parts[0]][iens][parts[2]] = new List<string>();
                files[parts[0]][iens][parts[2]].Add(parts.Length > 3 ? parts[3] : string.Empty);
            }
        }

        private static FaultTO Fault(string file)
        {
            string message = string.Format("File #{0} does not exist.", file);
            return new FaultTO { message = message, faultstring = message };
        }

        private static string[] Fields(string fields)
        {
            return fields.Split(';').Where(s => s.Length > 0 && s != "@").ToArray();
        }

        private static string Ien(string iens)
        {
            return iens.Substring(0, iens.IndexOf(','));
        }

        private static double Number(string ien)
        {
            return double.Parse(ien, CultureInfo.InvariantCulture);
        }

        private static string Value(Dictionary<string, List<string>> entry, string field)
        {
            List<string> lines;
            return entry.TryGetValue(field, out lines) ? lines[0] : string.Empty;
        }

        /// <summary>
        /// The entries directly under iens (",12," for a sub-file under entry 12, "" at the top), in
        /// the order of the index: "#" by IEN, any other by the .01 field. They start after from,
        /// their index value starts with partial, and at most number come ("*" or "" for all).
        /// </summary>
        private IEnumerable<KeyValuePair<string, Dictionary<string, List<string>>>> Entries(
            Dictionary<string, Dictionary<string, List<string>>> entries, string iens, string number,
            string from, string partial, string index)
        {
            string parent = iens.TrimStart(',');
            bool byIen = index == "#";
            Func<KeyValuePair<string, Dictionary<string, List<string>>>, string> indexValue =
                e => byIen ? Ien(e.Key) : Value(e.Value, ".01");
            var selected = entries
                .Where(e => e.Key.Substring(e.Key.IndexOf(',') + 1) == parent)
                .OrderBy(e => byIen ? string.Empty : indexValue(e), StringComparer.Ordinal)
                .ThenBy(e => Number(Ien(e.Key)))
                .Where(e => from.Length == 0 || (byIen
                    ? Number(Ien(e.Key)) > Number(from)
                    : string.CompareOrdinal(indexValue(e), from) > 0))
                .Where(e => indexValue(e).StartsWith(partial, StringComparison.Ordinal));
            return number.Length == 0 || number == "*" ? selected : selected.Take(int.Parse(number, CultureInfo.InvariantCulture));
        }

        private static TaggedTextArray Result(IEnumerable<string> lines)
        {
            return new TaggedTextArray { results = new[] { new TaggedText { text = string.Concat(lines) } } };
        }

        public TaggedTextArray runRpc(string rpcName, string[] paramValues, int[] paramTypes, bool[] paramEncrypted)
        {
            string[] p = paramValues;
            Dictionary<string, Dictionary<string, List<string>>> entries;
            if (!files.TryGetValue(p[0], out entries))
                return new TaggedTextArray { fault = Fault(p[0]) };

            switch (rpcName)
            {
                case "DSIC DDR LISTER":
                    // file, iens, fields, flags, number, from, partial, index, screen, identifier
                    return Result(
                        from e in Entries(entries, p[1], p[4], p[5], p[6], p[7])
                        from field in Fields(p[2])
                        select string.Format("{0}^{1}^{2}^{3}\n", p[0], Ien(e.Key), field, Value(e.Value, field)));

                case "DSIC DDR GETS ENTRY DATA":
                    // file, iens, fields, flags
                    Dictionary<string, List<string>> entry;
                    if (!entries.TryGetValue(p[1].TrimEnd(',') + ",", out entry))
                        return Result(new string[0]);
                    return Result(
                        from field in Fields(p[2])
                        where entry.ContainsKey(field)
                        from line in entry[field]
                        select string.Format("{0}^{1}^{2}^{3}\n", p[0], Ien(p[1] + ","), field, line));

                case "DSIC DDR FINDER":
                    // file, iens, fields, number, value, index, screen, flags ("X": exact match)
                    return Result(
                        from e in Entries(entries, p[1], p[3], string.Empty, p[4], p[5])
                        where !p[7].Contains("X") || Value(e.Value, ".01") == p[4]
                        select Ien(e.Key) + string.Concat(Fields(p[2]).Select(field => "^" + Value(e.Value, field))) + "\n");

                default:
                    throw new NotSupportedException(rpcName);
            }
        }

        public TextArray ddrLister(string file, string iens, string fields, string flags, string maxrex, string from, string part, string xref, string screen, string identifier)
        {
            Dictionary<string, Dictionary<string, List<string>>> entries;
            if (!files.TryGetValue(file, out entries))
                return new TextArray { fault = Fault(file) };

            return new TextArray
            {
                text = Entries(entries, iens, maxrex, from, part, xref)
                    .Select(e => Ien(e.Key) + string.Concat(Fields(fields).Select(field => "^" + Value(e.Value, field))))
                    .ToArray()
            };
        }

        public UserTO visitSite(string pwd, string sitecode, string userSitecode, string userName, string DUZ, string SSN, string context)
        {
            return new UserTO();
        }

        public TaggedTextArray disconnect()
        {
            return new TaggedTextArray();
        }

        public RegionArray getVHA() { throw new NotSupportedException(); }
        public DataSourceArray connect(string sitelist) { throw new NotSupportedException(); }
        public UserTO login(string username, string pwd, string context) { throw new NotSupportedException(); }
        public TaggedPatientArrays match(string target) { throw new NotSupportedException(); }
        public PatientTO select(string DFN) { throw new NotSupportedException(); }
        public TextTO getVariableValue(string arg) { throw new NotSupportedException(); }
        public UserArray cprsUserLookup(string target) { throw new NotSupportedException(); }
        public UserTO userLookup(string duz) { throw new NotSupportedException(); }
        public TextArray ddrGetsEntry(string file, string iens, string flds, string flags) { throw new NotSupportedException(); }
        public TaggedText siteHasPatch(string patchId) { throw new NotSupportedException(); }
        public TaggedTextArray sitesHavePatch(string sitelist, string patchId) { throw new NotSupportedException(); }
        public TaggedTextArray getSites() { throw new NotSupportedException(); }
        public string getVersion() { throw new NotSupportedException(); }
        public SiteTO addDataSource(string id, string name, string datasource, string port, string modality, string protocol, string region) { throw new NotSupportedException(); }
        public TextTO getFacadeVersion() { throw new NotSupportedException(); }
        public SiteArray setVha(string sitesFileName) { throw new NotSupportedException(); }
        public TextArray getRpcs() { throw new NotSupportedException(); }
    }
}
