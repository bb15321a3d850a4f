/*
 * Declares collections of Anciennete under a Salarie and of RetraiteCompl and FinContrat under a
 * Contrat. Each only supplies AllocEntity, which attaches the new entity to its owning employee or
 * contract.
 */
using FixDSN_Maladie_doublee.XSchema;

namespace FixDSN_Maladie_doublee.Entities
{
	public class AncienneteCollection : ChildEntityCollection<Salarie, Anciennete, XAnciennete>
	{
		internal AncienneteCollection() { }

		protected override Anciennete AllocEntity(Salarie s, XAnciennete xml) => new Anciennete(s, xml);
	}

	public class RetraiteComplCollection : ChildEntityCollection<Contrat, RetraiteCompl, XRetraiteCompl>
	{
		internal RetraiteComplCollection() { }

		protected override RetraiteCompl AllocEntity(Contrat c, XRetraiteCompl xml) => new RetraiteCompl(c, xml);
	}

	public class FinContratCollection : ChildEntityCollection<Contrat, FinContrat, XFinContrat>
	{
		internal FinContratCollection() { }

		protected override FinContrat AllocEntity(Contrat c, XFinContrat xml) => new FinContrat(c, xml);
	}
}
