/*
 * Represents an employee's contract, identified by Numero and Debut taken from its latest month
 * XML. The FinContrat and RetraiteCompl children are built lazily by passing every monthly XML's
 * child lists to a collection with this contract as parent. The Add methods clear that cache
 * before appending a copied record to the first month's XML, so the next read rebuilds the
 * children from the XML and includes the copy.
 */
using System;
using System.Linq;
using FixDSN_Maladie_doublee.XSchema;

namespace FixDSN_Maladie_doublee.Entities
{
	public class Contrat : ChildEntity<Salarie, XContrat>, IEquatable<Contrat>
	{
		private FinContratCollection _finContrats;
		private RetraiteComplCollection _retraiteCompls;

		/// <summary>
		/// Null when no month XML is held; Debut and Description follow the same rule with null and
		/// an empty string.
		/// </summary>
		public string Numero => _dsnMonthxmls.Any() ? _dsnMonthxmls.Last().Numero : null;

		public DateTime? Debut => _dsnMonthxmls.Any() ? _dsnMonthxmls.Last().Debut : (DateTime?)null;

		public string Description => _dsnMonthxmls.Any() ? _dsnMonthxmls.Last().ToString() : string.Empty;

		public bool HasFinContrat => FinContrats.Any();

		public FinContratCollection FinContrats
		{
			get
			{
				if (_finContrats is null)
				{
					_finContrats = new FinContratCollection();
					foreach (XContrat dsnXml in _dsnMonthxmls)
						_finContrats.AddDSNMonth(this, dsnXml.FinContrats);
				}
				return _finContrats;
			}
		}

		public RetraiteComplCollection RetraiteCompls
		{
			get
			{
				if (_retraiteCompls is null)
				{
					_retraiteCompls = new RetraiteComplCollection();
					foreach (XContrat dsnXml in _dsnMonthxmls)
						_retraiteCompls.AddDSNMonth(this, dsnXml.RetraiteCompls);
					return _retraiteCompls;
				}
				else
					return _retraiteCompls;
			}
		}

		public Contrat(Salarie salarie, XContrat contrat) : base(salarie, contrat) { }

		public FinContrat AddCompatibleFinContrat(FinContrat sourceFinContrat)
		{
			_finContrats = null;
			// The copy goes into the first month's XML, not the latest, while its rubrics come
			// from the source's latest XML.
			XFinContrat xml = _dsnMonthxmls.First().AddFinContrat();
			xml.CopyRubricsFrom(sourceFinContrat.LastDSNXml);
			return new FinContrat(this, xml);
		}

		public RetraiteCompl AddCompatibleRetraiteCompl(RetraiteCompl sourceRetraiteCompl)
		{
			_retraiteCompls = null;
			XRetraiteCompl xml = _dsnMonthxmls.First().AddRetraiteCompl();
			xml.CopyRubricsFrom(sourceRetraiteCompl.LastDSNXml);
			return new RetraiteCompl(this, xml);
		}

		/// <summary>
		/// Numero ignores case, and two null Debut values count as equal.
		/// </summary>
		public override bool IsMatching(XContrat other) => string.Equals(Numero, other.Numero, StringComparison.InvariantCultureIgnoreCase) && Debut == other.Debut;

		/// <summary>
		/// Same key as IsMatching, but it also requires equal parents and compares with the other
		/// contract's latest values.
		/// </summary>
		public bool Equals(Contrat other) => Parent.Equals(other.Parent) && string.Equals(Numero, other.Numero, StringComparison.InvariantCultureIgnoreCase) && Debut == other.Debut;

		public override string ToString() => $"{Parent}: {Description}";
	}
}
