/*
 * Groups several monthly declarations and exposes their employees merged into one collection, plus
 * flat arrays of all those employees' contracts and payslips. Each view is computed on first
 * access and cached with no reset, so later changes to the underlying declarations are not
 * reflected.
 */
using System.Collections.Generic;
using FixDSN_Maladie_doublee.XSchema;

namespace FixDSN_Maladie_doublee.Entities
{
	public class DeclarationCollection : EntityCollection<Declaration, XDSN>
	{
		private SalarieCollection _salaries;
		private Contrat[] _contrats;
		private Bulletin[] _bulletins;

		public SalarieCollection Salaries
		{
			get
			{
				if (_salaries == null)
				{
					_salaries = new SalarieCollection();
					// Declarations are merged in the order their XMLs were given to the
					// constructor.
					foreach (Declaration declaration in this)
						_salaries.Merge(declaration.Salaries);
				}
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

		public Bulletin[] Bulletins
		{
			get
			{
				if (_bulletins is null)
				{
					List<Bulletin> bulletins = new List<Bulletin>();
					foreach (Salarie salarie in Salaries)
						bulletins.AddRange(salarie.Bulletins);
					_bulletins = bulletins.ToArray();
				}
				return _bulletins;
			}
		}

		public DeclarationCollection(IEnumerable<XDSN> declarations) : base(declarations) { }

		protected override Declaration AllocEntity(XDSN xml) => new Declaration(xml);
	}
}
