/*
 * Collection of contributions under one taxable base; FindMatching returns the first entity whose
 * Code, IdOPS, Assiette and Montant match the source's latest XML and the given amounts, or null.
 */
using System.Linq;
using FixDSN_Maladie_doublee.XSchema;

namespace FixDSN_Maladie_doublee.Entities
{
	public class CotisationCollection : ChildEntityCollection<BaseAssujettie, Cotisation, XCotisation>
	{
		internal CotisationCollection() { }
		public Cotisation FindMatching(Cotisation source, decimal assiette, decimal montant) => this.Where(entity => entity.IsMatching(source.LastDSNXml, assiette, montant)).FirstOrDefault();
		protected override Cotisation AllocEntity(BaseAssujettie s, XCotisation xml) => new Cotisation(s, xml);
	}
}
