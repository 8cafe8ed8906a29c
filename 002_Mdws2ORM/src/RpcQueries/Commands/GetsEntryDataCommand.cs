/*
 * Runs the entry-data RPC for one record and turns its text reply into an Entry whose fields line
 * up, one for one and in order, with the fields the QueryParam asked for. Execute normalizes the
 * IENS, checks the reply for a fault or emptiness, and hands the parsed lines to ProcessLines.
 * ProcessLines fills gaps with empty values and joins a field's consecutive lines through
 * GetMultipleLineValue.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BMS.VistaIntegration.Data;
using Mdws2ORM.Core;
using Mdws2ORM.Exceptions;
using Mdws2ORM.QuerySvcService;
using Mdws2ORM.RpcQueries.Commands.Util;

namespace Mdws2ORM.RpcQueries.Commands
{
    /// <summary>
    /// Command for executing the DSIC DDR GETS ENTRY DATA RPC.
    /// </summary>
    public static class GetsEntryDataCommand
    {
        /// <summary>
        /// Takes the text before the first comma as the entry's own IEN, e.g. "5,3," gives "5";
        /// with no comma, or a comma in first place, the whole string is returned.
        /// </summary>
        private static string GetIenEntity(string iens)
        {
            int commaIndex = iens.IndexOf(',');
            return commaIndex > 0 ? iens.Substring(0, commaIndex) : iens;
        }

        /// <summary>
        /// Executes the command with the specfied parameters and returns the result
        /// or null if no data available.
        /// </summary>
        ///  <param name="client">Proxy to allow WCF calls to VistA</param>
        /// <param name="queryParam">File and Fields information</param>
        /// <param name="getParam">Gets parameters</param>
        /// <param name="vistaSite">Provides connection information</param>
        /// <param name="iens">The IENS value</param>
        /// <returns>The entry.</returns>
        public static Entry? Execute(QuerySvcSoap client, QueryParam queryParam, GetParam getParam, VistASite vistaSite, string iens)
        {
            // The RPC is sent an IENS ending in a comma, so "5,3" becomes "5,3,", while "5,3," is
            // left as it is.
            if (iens[iens.Length - 1] != ',')
                iens += ",";

            TaggedTextArray result = client.GETS_DIQ(queryParam.File, iens, queryParam.FieldParam, getParam.Flags);
            RpcUtilities.CheckForFault(result);
            
            var textResult = result.results[0];

            // An empty first result means the entry was not found, which callers receive as a null
            // Entry.
            if (RpcUtilities.IsResultEmpty(textResult))
                return null;

            IEnumerable<Line> lines = TextParser.GetLines(textResult.text);
            return ProcessLines(queryParam, iens, lines);
        }

        /// <summary>
        /// Called when the line after line belongs to the same field, with the enumerator already
        /// on that next line. Values are joined with line breaks until the field changes or the
        /// lines run out, and hasNextOut tells the caller whether a further line is current.
        /// </summary>
        private static string GetMultipleLineValue(Line line, IEnumerator<Line> linesEnum, out bool hasNextOut)
        {
            var sb = new StringBuilder(line.Value);

            bool hasNext;
            bool sameField;
            do
            {
                sb.AppendLine();
                sb.Append(linesEnum.Current.Value);
                hasNext = linesEnum.MoveNext();
                sameField = hasNext && linesEnum.Current.Field == line.Field;
            }
            while (sameField);

            hasNextOut = hasNext;
            return sb.ToString();
        }

        private static Entry ProcessLines(QueryParam queryParam, string iens, IEnumerable<Line> lines)
        {
            string ien = GetIenEntity(iens);
            string file = queryParam.File;
            string[] queryParamFields = queryParam.Fields;

            Entry.Field[] fields = new Entry.Field[queryParamFields.Length];

            var fieldIndex = 0;
            var linesEnum = lines.GetEnumerator();
            bool hasNext = linesEnum.MoveNext();
            while (hasNext)
            {
                var line = linesEnum.Current;

                if (line.File != file)
                    throw new DataException($"Invalid input. File number {file} expected, but found {line.File}");

                // Make sure we have a spot for the query param field; blank for missing ones
                while (queryParamFields[fieldIndex] != line.Field)
                {
                    // Lines must arrive in the order of queryParam.Fields; with Fields .01,2,3 and
                    // lines only for .01 and 3, field 2 is given an empty string here.
                    fields[fieldIndex] = new Entry.Field(queryParamFields[fieldIndex], string.Empty);
                    fieldIndex++;
                }

                // Looks one line ahead to tell whether this field's value spans several lines.
                hasNext = linesEnum.MoveNext();

                var lineValue = hasNext && linesEnum.Current.Field == line.Field
                    ? GetMultipleLineValue(line, linesEnum, out hasNext)
                    : line.Value;

                fields[fieldIndex] = new Entry.Field(line.Field, lineValue);
                fieldIndex++;
            }

            // Fields after the last returned line also get empty values, so every queried field is
            // present in the Entry.
            while (fieldIndex < queryParamFields.Length)
            {
                fields[fieldIndex] = new Entry.Field(queryParamFields[fieldIndex], string.Empty);
                fieldIndex++;
            }

            return new Entry(file, ien, fields);
        }
    }
}
