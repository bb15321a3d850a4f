/*
 * Wraps a contribution XML record under a taxable base, exposing Code, IdOPS, Assiette and Montant
 * from the latest month's XML and reaching the payslip and employee through the parent chain.
 */
using System;
using FixDSN_Maladie_doublee.XSchema;

namespace FixDSN_Maladie_doublee.Entities
{
	public class Cotisation : ChildEntity<BaseAssujettie, XCotisation>, IEquatable<Cotisation>
	{
		public BaseAssujettie BaseAssujettie => Parent;
		public Bulletin Bulletin => BaseAssujettie.Bulletin;
		public Salarie Salarie => Bulletin.Salarie;
		public string Code => LastDSNXml?.Code;
		public string IdOPS => LastDSNXml?.IdOPS;
		public decimal? Assiette => LastDSNXml?.Assiette;
		public decimal? Montant => LastDSNXml?.Montant;

		public Cotisation(BaseAssujettie baseAssujettie, XCotisation cotisation) : base(baseAssujettie, cotisation) { }

		/// <summary>
		/// A null IdOPS counts as empty on both sides, so Code "X" with IdOPS null matches Code "x"
		/// with IdOPS "".
		/// </summary>
		public override bool IsMatching(XCotisation other) => string.Equals(Code, other.Code, StringComparison.InvariantCultureIgnoreCase) && string.Equals(IdOPS ?? string.Empty, other.IdOPS ?? string.Empty, StringComparison.InvariantCultureIgnoreCase);
		/// <summary>
		/// Adds exact amounts to the key; a null Assiette or Montant never equals the given
		/// decimals, so a record missing either value never matches.
		/// </summary>
		public bool IsMatching(XCotisation other, decimal assiette, decimal montant) => string.Equals(Code, other.Code, StringComparison.InvariantCultureIgnoreCase) && string.Equals(IdOPS ?? string.Empty, other.IdOPS ?? string.Empty, StringComparison.InvariantCultureIgnoreCase) && (Assiette == assiette) && (Montant == montant);
		public bool Equals(Cotisation other) => Parent.Equals(other.Parent) && IsMatching(other);

		public override string ToString() => $"{Parent}: {LastDSNXml?.ToString() ?? string.Empty}";
	}
}
