/*
 * Wraps one remuneration of a Bulletin. Its values come from LastDSNXml and are null when that is
 * absent. IsMatching decides whether an XRemuneration from another file is the same remuneration.
 * Type and contract number are compared ignoring case, and period start and end must be equal.
 * Hours and amount take no part in the match.
 */
using System;
using FixDSN_Maladie_doublee.XSchema;

namespace FixDSN_Maladie_doublee.Entities
{
  public class Remuneration : ChildEntity<Bulletin, XRemuneration>, IEquatable<Remuneration>
  {
    public Bulletin Bulletin => Parent;
    public Salarie Salarie => Bulletin.Salarie;

    public DateTime? DebutPeriode => LastDSNXml?.DebutPeriode;
    public DateTime? FinPeriode => LastDSNXml?.FinPeriode;
    public string NumeroContrat => LastDSNXml?.NumeroContrat;
    public string Type => LastDSNXml?.Type;
    public decimal? Heures => LastDSNXml?.Heures;
    public decimal? Montant => LastDSNXml?.Montant;

    public Remuneration(Bulletin bulletin, XRemuneration remuneration) : base(bulletin, remuneration) { }

    public override bool IsMatching(XRemuneration other)
    {
      // Two null period dates compare equal under nullable ==.
      return string.Equals(Type, other.Type, StringComparison.InvariantCultureIgnoreCase) && DebutPeriode == other.DebutPeriode && FinPeriode == other.FinPeriode && string.Equals(NumeroContrat, other.NumeroContrat, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Also requires the same parent bulletin, so equal values under different bulletins do not
    /// count as equal.
    /// </summary>
    public bool Equals(Remuneration other) => Parent.Equals(other.Parent) && IsMatching(other);

    /// <summary>
    /// Prints only the parent when LastDSNXml is null.
    /// </summary>
    public override string ToString() => $"{Parent}: {LastDSNXml?.ToString() ?? string.Empty}";
  }
}
