/*
 * Defines three child records keyed within their parent: Anciennete under a Salarie, and
 * RetraiteCompl and FinContrat under a Contrat. Each reads its fields from the latest month's XML,
 * matches an XML by comparing its key fields, and defines Equals as the same parent plus a match
 * against the other's first XML.
 */
using System;
using FixDSN_Maladie_doublee.XSchema;

namespace FixDSN_Maladie_doublee.Entities
{
	public class Anciennete : ChildEntity<Salarie, XAnciennete>, IEquatable<Anciennete>
	{
		public string Type => LastDSNXml?.Type;
		public string Unite => LastDSNXml?.Unite;
		public decimal? Valeur => LastDSNXml?.Valeur;
		public string Contrat => LastDSNXml?.Contrat;
		public string Description => LastDSNXml?.ToString() ?? string.Empty;

		public Anciennete(Salarie salarie, XAnciennete Anciennete) : base(salarie, Anciennete) { }

		/// <summary>
		/// Type, Unite and Contrat must all match, ignoring case; two null values compare as equal.
		/// </summary>
		public override bool IsMatching(XAnciennete other) => string.Equals(Type, other.Type, StringComparison.InvariantCultureIgnoreCase) &&
																												 string.Equals(Unite, other.Unite, StringComparison.InvariantCultureIgnoreCase) &&
																												 string.Equals(Contrat, other.Contrat, StringComparison.InvariantCultureIgnoreCase);
		/// <summary>
		/// A blank Contrat applies to any contract: a null, empty or whitespace Contrat gives true
		/// for every argument, otherwise only a case-insensitive equal contract returns true.
		/// </summary>
		internal bool IsFor(string contrat) => string.IsNullOrWhiteSpace(Contrat) || string.Equals(Contrat, contrat, StringComparison.InvariantCultureIgnoreCase);
		public bool Equals(Anciennete other) => Parent.Equals(other.Parent) && IsMatching(other);

		public override string ToString() => $"{Parent}: {Description}";
	}

	public class RetraiteCompl : ChildEntity<Contrat, XRetraiteCompl>, IEquatable<RetraiteCompl>
	{
		public string CodeRegime => LastDSNXml?.CodeRegime;
		public string Reference => LastDSNXml?.Reference;
		public string Description => LastDSNXml?.ToString() ?? string.Empty;

		public RetraiteCompl(Contrat contrat, XRetraiteCompl retraiteCompl) : base(contrat, retraiteCompl) { }

		/// <summary>
		/// Keyed by CodeRegime and Reference together, both ignoring case.
		/// </summary>
		public override bool IsMatching(XRetraiteCompl other) => string.Equals(CodeRegime, other.CodeRegime, StringComparison.InvariantCultureIgnoreCase) &&
																													 string.Equals(Reference, other.Reference, StringComparison.InvariantCultureIgnoreCase);

		public bool Equals(RetraiteCompl other) => Parent.Equals(other.Parent) && IsMatching(other);

		public override string ToString() => $"{Parent}: {Description}";
	}

	public class FinContrat : ChildEntity<Contrat, XFinContrat>, IEquatable<FinContrat>
	{
		public DateTime? Date => LastDSNXml?.Date;
		public string Description => LastDSNXml?.ToString() ?? string.Empty;

		public FinContrat(Contrat contrat, XFinContrat finContrat) : base(contrat, finContrat) { }

		/// <summary>
		/// Keyed only by end date; two missing dates also match.
		/// </summary>
		public override bool IsMatching(XFinContrat other) => Date == other.Date;

		public bool Equals(FinContrat other) => Parent.Equals(other.Parent) && IsMatching(other);

		public override string ToString() => $"{Parent}: {Description}";
	}
}
