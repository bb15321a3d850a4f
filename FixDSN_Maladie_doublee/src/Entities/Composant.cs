/*
 * Wraps a component XML record under a taxable base, reading Type and Montant from the latest
 * month's XML and reaching the payslip and employee through the parent chain.
 */
using System;
using FixDSN_Maladie_doublee.XSchema;

namespace FixDSN_Maladie_doublee.Entities
{
	public class Composant : ChildEntity<BaseAssujettie, XComposant>, IEquatable<Composant>
	{
		public BaseAssujettie BaseAssujettie => Parent;
		public Bulletin Bulletin => BaseAssujettie.Bulletin;
		public Salarie Salarie => Bulletin.Salarie;
		public string Type => LastDSNXml?.Type;
		public decimal? Montant => LastDSNXml?.Montant;

		public Composant(BaseAssujettie baseAssujettie, XComposant Composant) : base(baseAssujettie, Composant) { }

		/// <summary>
		/// Only Type is compared, ignoring case, so types "a" and "A" under one base fold into one
		/// component.
		/// </summary>
		public override bool IsMatching(XComposant other) => string.Equals(Type, other.Type, StringComparison.InvariantCultureIgnoreCase);
		public bool Equals(Composant other) => Parent.Equals(other.Parent) && IsMatching(other);

		public override string ToString() => $"{Parent}: {LastDSNXml?.ToString() ?? string.Empty}";
	}
}
