namespace Mdws2ORM
{
    /// <summary>
    /// The parameters of a list operation (LIST^DIC). Number "*" lists every entry; From starts
    /// after that index value; Partial keeps the entries whose index value starts with it.
    /// </summary>
    public class ListParam
    {
        public string Flags { get; set; } = "IP";
        public string Number { get; set; } = "*";
        public string From { get; set; } = string.Empty;
        public string Partial { get; set; } = string.Empty;
        public string Index { get; set; } = string.Empty;
        public string Screen { get; set; } = string.Empty;
        public string Identity { get; set; } = string.Empty;

        public override string ToString()
        {
            return string.Format("Flags={0};Number={1};From={2};Partial={3};Index={4};Screen={5};Identity={6};",
                Flags, Number, From, Partial, Index, Screen, Identity);
        }
    }
}
