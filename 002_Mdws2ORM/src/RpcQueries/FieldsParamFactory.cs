/*
 * Builds the fields parameter string by writing each field name followed by ';'. The list form
 * adds a leading "@;": fields {".01","2"} give "@;.01;2;" for list and ".01;2;" for get, and an
 * empty array gives "@;" and "".
 */
using Mdws2ORM.Core;
using System.Text;

namespace Mdws2ORM.RpcQueries
{
    public class FieldsParamFactory : IFieldsParamFactory
    {
        public string MakeListFieldsParam(string[] fields)
        {
            return "@;" + MakeFields(fields);
        }

        public string MakeGetFieldsParam(string[] fields)
        {
            return MakeFields(fields);
        }

        protected string MakeFields(string[] fields)
        {
            StringBuilder fieldsParam = new StringBuilder();

            for (int i = 0; i < fields.Length; i++)
            {
                fieldsParam.Append(fields[i]);

                fieldsParam.Append(';');
            }

            return fieldsParam.ToString();
        }
    }
}
