/*
 * Lists the entries of a file through the LIST_DIC call and groups the returned per-field lines
 * into Entry objects. Execute checks the response for a fault and returns an empty list when the
 * first result is empty. Otherwise it parses the text into Line records and hands them to
 * ProcessLines.
 */
using System;
using System.Collections.Generic;
using BMS.VistaIntegration.Data;
using Mdws2ORM.Core;
using Mdws2ORM.Exceptions;
using Mdws2ORM.QuerySvcService;
using Mdws2ORM.RpcQueries.Commands.Util;

namespace Mdws2ORM.RpcQueries.Commands
{
	public static class ListerCommand
	{
		public static IList<Entry> Execute(QuerySvcSoap client,
			QueryParam queryParam,
			ListParam listParam,
			VistASite vistaSite,
			string iens = "")
		{
			if(0 < iens.Length && iens[iens.Length - 1] != ',') iens += ",";

			var response = client.LIST_DIC(queryParam.File,
				iens,
				queryParam.FieldParam,
				listParam.Flags,
				listParam.Number,
				listParam.From,
				listParam.Partial,
				listParam.Index,
				listParam.Screen,
				listParam.Identity);

			RpcUtilities.CheckForFault(response);
			var textResult = response.results[0];
			if(RpcUtilities.IsResultEmpty(textResult)) return new Entry[] { };

			var lines = TextParser.GetLines(textResult.text);
			return ProcessLines(queryParam, lines);
		}

		private static Entry.Field GetField(Line line)
		{
			return new Entry.Field(line.Field, line.Value);
		}

		private static IList<Entry> ProcessLines(QueryParam queryParam, IEnumerable<Line> lines)
		{
			IList<Entry> entries = new List<Entry>();
			string[] fields = queryParam.Fields;

			var enumerator = lines.GetEnumerator();
			while(enumerator.MoveNext())
			{
				Line line = enumerator.Current;

				string ien = line.Ien;
				string file = line.File;
				// Each entry spans as many consecutive lines as there are query fields; the first
				// line supplies the ien, the file and the first field value without any checks.
				var entryFields = new Entry.Field[fields.Length];
				entryFields[0] = GetField(line);

				for(int i = 1; i < fields.Length; i++)
				{
					enumerator.MoveNext();
					line = enumerator.Current;

					// Every following line must belong to the queried file and carry the expected
					// field in order. For fields [".01", ".02"] the lines must read .01 and then
					// .02, otherwise DataException is thrown.
					if(line.File != queryParam.File)
						throw new DataException(string.Format("Invalid input. File number {0} expected, but found {1}",
							queryParam.File, line.File));

					if(line.Field != fields[i])
						throw new DataException(string.Format("Invalid input. Field ien {0} expected, but found {1}",
							fields[i], line.Field));

					entryFields[i] = GetField(line);
				}

				entries.Add(new Entry(file, ien, entryFields));
			}

			return entries;
		}
	}
}
