/*
 * Builds entities from a sequence of XMLs, folding each XML into the first existing entity that
 * matches it and allocating a new one otherwise, so each distinct key yields one entity.
 */
using System.Collections.Generic;
using System.Linq;

namespace FixDSN_Maladie_doublee.Entities
{
	public abstract class EntityCollection<E, X> : IEnumerable<E> where E : Entity<X>
	{
		private readonly List<E> _entities = new List<E>();
		internal EntityCollection() { }
		internal EntityCollection(IEnumerable<X> other)
		{
			if (other != null)
				foreach (X xml in other)
					AddDSNMonth(xml);
		}

		public E FindMatching(E source) => this.Where(entity => entity.IsMatching(source))?.FirstOrDefault();

		/// <summary>
		/// Linear scan per XML: keys A, B, a where a matches A give two entities, the first holding
		/// two months.
		/// </summary>
		protected virtual E AddDSNMonth(X xml)
		{
			foreach (E entity in this)
			{
				if (entity.IsMatching(xml))
				{
					entity.AddDSNMonth(xml);
					return entity;
				}
			}
			E result = AllocEntity(xml);
			_entities.Add(result);
			return result;
		}

		protected abstract E AllocEntity(X xml);

		public int Count => _entities.Count;
		public E this[int index] => _entities[index];

		protected void AddEntity(E entity) => _entities.Add(entity);

		public IEnumerator<E> GetEnumerator() => _entities.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _entities.GetEnumerator();
	}
}
