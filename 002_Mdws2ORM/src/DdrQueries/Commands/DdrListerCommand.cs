/*
 * Fetches a list of entries from a file through the ddrLister service call and turns the
 * caret-delimited reply into Entry objects. Execute makes up to four attempts and traces each
 * thrown exception or reported fault. Between attempts it waits five seconds after an exception,
 * or runs an IsAlive check after a fault. It rethrows on the fourth failure, and ProcessLines maps
 * each reply line to an Entry.
 */
using System;
using System.Collections.Generic;
using BMS.Utils;
using BMS.VistaIntegration.Data;
using Mdws2ORM.Core;
using Mdws2ORM.Exceptions;
using Mdws2ORM.QuerySvcService;

namespace Mdws2ORM.DdrQueries.Commands
{
	public static class DdrListerCommand
	{
		public static IList<Entry> Execute(QuerySvcSoap client,
			QueryParam queryParam,
			ListParam listParam,
			VistASite vistaSite,
			string iens = "")
		{
			// A non-empty iens gets a trailing comma, so "5" becomes "5,"; an empty string is
			// passed on unchanged.
			if(0 < iens.Length && iens[iens.Length - 1] != ',') iens += ",";

			var index = 0;
			var response = new TextArray();
			while(index < 4)
			{
				index++;
				try
				{
					response = client.ddrLister(
						queryParam.File,
						iens,
						queryParam.FieldParam,
						listParam.Flags,
						listParam.Number,
						listParam.From,
						listParam.Partial,
						listParam.Index,
						listParam.Screen,
						listParam.Identity);
				}
				catch(Exception e)
				{
					Tracer.TraceMessage(vistaSite.Name + " - List Iteration " + index + " exception. File: " +
						queryParam.File);
					Tracer.TraceException(e);
					if(index == 4) throw e;
					System.Threading.Thread.Sleep(5000);
					continue;
				}

				if(response.fault == null)
					return ProcessLines(queryParam, response.text);

				Tracer.TraceMessage(vistaSite.Name + " - List Iteration " + index + " Mdws fault. File: " +
					queryParam.File);
				var exc = new QueryFaultException(response.fault);
				Tracer.TraceException(exc);
				if(index == 4) throw exc;

				Utils.IsAlive(client, vistaSite);
			}

			return ProcessLines(queryParam, response.text);
		}

		private static IList<Entry> ProcessLines(QueryParam queryParam, String[] lines)
		{
			var entries = new Entry[lines.Length];

			for(int index = 0; index < lines.Length; index++)
			{
				String[] columns = lines[index].Split('^');

				var fields = new Entry.Field[queryParam.Fields.Length];

				// The first column is the entry ien, and column i+1 fills the field named by
				// queryParam.Fields[i], so "7^SMITH" with Fields [".01"] yields ien 7 and .01 =
				// SMITH.
				var ien = columns[0];
				for(int i = 0; i < columns.Length - 1; i++)
				{
					try
					{
						fields[i] = new Entry.Field(queryParam.Fields[i], columns[i + 1]);
					}
					catch(IndexOutOfRangeException)
					{
						// Skiping invalid fecth field, if none on MDWS
						//	this allow function only for .01 definition.
						continue;
					}
				}

				entries[index] = new Entry(queryParam.File, ien, fields);
			}

			return entries;
		}
	}
}
