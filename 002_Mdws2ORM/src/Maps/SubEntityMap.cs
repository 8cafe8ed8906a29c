using Mdws2ORM.Core;

namespace Mdws2ORM.Maps
{
    /// <summary>
    /// 	Sub Entity Map
    /// </summary>
    public abstract class SubEntityMap<T> : BaseEntityMap<T> where T : class
	{
	}
}
