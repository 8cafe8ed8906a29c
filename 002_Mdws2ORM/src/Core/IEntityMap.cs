namespace Mdws2ORM.Core
{
    /// <summary>
    /// A registered entity map, whatever its entity type.
    /// </summary>
    public interface IEntityMap
    {
        void Initialize(InitMapMediator initMediator);
    }
}
