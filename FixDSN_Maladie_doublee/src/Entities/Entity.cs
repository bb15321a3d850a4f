/*
 * Base for entities that gather the same record across several monthly XMLs, kept in the order
 * they were added; the newest is LastDSNXml, and subclasses decide by key which XML belongs.
 */
using System.Collections.Generic;
using System.Linq;

namespace FixDSN_Maladie_doublee.Entities
{
	public abstract class Entity<XEntity>
	{
		protected readonly List<XEntity> _dsnMonthxmls = new List<XEntity>();
		public XEntity LastDSNXml => _dsnMonthxmls.LastOrDefault();

		public Entity(XEntity firstDSNXml) => InternalAddDSNMonth(firstDSNXml);

		public void AddDSNMonth(XEntity xml) => InternalAddDSNMonth(xml);

		protected virtual void InternalAddDSNMonth(XEntity xml) => _dsnMonthxmls.Add(xml);

		public bool IsMatching(Entity<XEntity> other)
		{
			// An entity without any XML never matches; otherwise only its first XML is compared.
			if (other._dsnMonthxmls.Any() is false)
				return false;
			return IsMatching(other._dsnMonthxmls.First());
		}

		public abstract bool IsMatching(XEntity xml);

		public abstract override string ToString();
	}
}
