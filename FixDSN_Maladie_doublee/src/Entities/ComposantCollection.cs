/*
 * Collection of components under one taxable base; AllocEntity builds each new component with that
 * base as parent.
 */
using FixDSN_Maladie_doublee.XSchema;

namespace FixDSN_Maladie_doublee.Entities
{
	public class ComposantCollection : ChildEntityCollection<BaseAssujettie, Composant, XComposant>
	{
		internal ComposantCollection() { }

		protected override Composant AllocEntity(BaseAssujettie s, XComposant xml) => new Composant(s, xml);
	}
}
