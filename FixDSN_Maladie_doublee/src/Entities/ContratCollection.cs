/*
 * Collection of an employee's contracts; AllocEntity creates each new contract with that employee
 * as parent.
 */
using FixDSN_Maladie_doublee.XSchema;

namespace FixDSN_Maladie_doublee.Entities
{
	public class ContratCollection : ChildEntityCollection<Salarie, Contrat, XContrat>
	{
		internal ContratCollection() { }

		protected override Contrat AllocEntity(Salarie s, XContrat xml) => new Contrat(s, xml);
	}
}
