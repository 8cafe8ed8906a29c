namespace Mdws2ORM
{
    /// <summary>
    /// The parameters of a get operation (GETS^DIQ).
    /// </summary>
    public class GetParam
    {
        public GetParam(string flags)
        {
            Flags = flags;
        }

        /// <summary>The GETS^DIQ flags, for example "I" for internal values.</summary>
        public string Flags { get; private set; }

        public override string ToString()
        {
            return string.Format("Flags={0};", Flags);
        }
    }
}
