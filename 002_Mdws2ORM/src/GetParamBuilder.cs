namespace Mdws2ORM
{
    /// <summary>
    /// Builds the parameters for use when calling get entity operations.
    /// </summary>
    public class GetParamBuilder
    {
        /// <summary>
        /// DefaultFlags must be set before any builder is created, and before DefaultParam is read,
        /// which is null until then.
        /// </summary>
        private static string defaultFlags;
        private static GetParam defaultParam;
        
        /// <summary>Sets the default flags.</summary>
        /// <value>The default flags.</value>
        static internal string DefaultFlags 
        {
            set
            {
                defaultFlags = value;
                // Rebuilds the shared default whenever the flags change. The field initializer of
                // the new builder reads the value assigned on the line above.
                defaultParam = new GetParamBuilder().Build();
            }
            get
            {
                return defaultFlags;
            }
        }

        /// <summary>
        /// Each builder starts from the DefaultFlags value in effect when it is created.
        /// </summary>
        private string flags = DefaultFlags;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetParamBuilder" /> class.
        /// </summary>
        public GetParamBuilder()
        {
            if (DefaultFlags == null)
                throw new System.InvalidOperationException("DefaultFlags must be set");
        }

        /// <summary>
        /// Gets the default parameter.
        /// </summary>
        /// <value>The default parameter.</value>
        public static GetParam DefaultParam { get { return defaultParam; } }

        /// <summary>
        /// Sets the flags.
        /// </summary>
        /// <value>The flags.</value>
        public GetParamBuilder Flags(string value)
        {
            flags = value;
            return this;
        }

        /// <summary>
        /// Creates an instance of parameters to get an entity using the current settings.
        /// </summary>
        public GetParam Build()
        {
            return new GetParam(flags);
        }
    }
}
