/*
 * Pairs a mapped entity with the raw Entry it was built from.
 */
namespace Mdws2ORM
{
	public struct ListItem<T> where T : class
	{
		public readonly T Entity;
		public readonly Entry Entry;

		public ListItem(T entity, Entry entry)
		{
			Entity = entity;
			Entry = entry;
		}
	}
}
