/*
 * Represents the result declaration: a single XDSN whose employees and their contracts are built
 * lazily and cached. AddCompatibleSalarie appends a copied employee to that XML and clears both
 * caches, so the next read of Salaries or Contrats includes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FixDSN_Maladie_doublee.XSchema;

namespace FixDSN_Maladie_doublee.Entities
{
	public class Declaration : Entity<XDSN>
	{
		private SalarieCollection _salaries;
		private Contrat[] _contrats;

		public XDSN Xml => _dsnMonthxmls.First();
		public string PathName => Xml.PathName;
		public DateTime? MPD => Xml.MPD;

		public SalarieCollection Salaries
		{
			get
			{
				if (_salaries is null)
					_salaries = new SalarieCollection(Xml.Salaries);
				return _salaries;
			}
		}

		public Contrat[] Contrats
		{
			get
			{
				if (_contrats is null)
				{
					List<Contrat> contrats = new List<Contrat>();
					foreach (Salarie salarie in Salaries)
						contrats.AddRange(salarie.Contrats);
					_contrats = contrats.ToArray();
				}
				return _contrats;
			}
		}

		public Declaration(XDSN declaration) : base(declaration) { }

		public void AddDSNMonth(XDSN xml)
		{
			// A result declaration holds exactly one XML, so adding another month is refused with
			// an exception.
			throw new InvalidOperationException("Ne pas ajouter des mois dans la déclaration résultat");
		}

		public Salarie AddCompatibleSalarie(Salarie sourceSalarie)
		{
			_salaries = null;
			_contrats = null;
			XSalarie xml = _dsnMonthxmls.First().AddSalarie();
			// Rubrics are copied from the source employee's latest month XML.
			xml.CopyRubricsFrom(sourceSalarie.DSNMonthXmls.Last());
			return new Salarie(xml);
		}

		public bool Save(string dsnPathName) => Xml.Save(dsnPathName);

		public Salarie FindMatchingSalarie(Salarie sourceSalarie) => Salaries.FindMatching(sourceSalarie);

		/// <summary>
		/// Matching is reference equality with the held XML.
		/// </summary>
		public override bool IsMatching(XDSN xml) => xml == Xml;

		public override string ToString() => Xml.ToString();
	}
}
