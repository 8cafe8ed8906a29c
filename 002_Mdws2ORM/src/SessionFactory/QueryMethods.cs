namespace Mdws2ORM.SessionFactory {
    /// <summary>
    /// The names of methods used for querying VistA.
    /// </summary>
    public enum QueryMethods { RunRpc, DDR }
}
