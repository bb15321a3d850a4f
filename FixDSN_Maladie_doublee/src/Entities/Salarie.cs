using System;
using System.Collections.Generic;
using System.Linq;

using XMod = FixDSN_Maladie_doublee.XSchema;

namespace FixDSN_Maladie_doublee.Entities
{
	public class Salarie
		:
		Entity< XMod.XSalarie >,
		IEquatable<Salarie>
	{
		/// <summary>
		/// Get all <see cref="XMod.XSalarie"/> included in this entity.
		/// </summary>
		public IEnumerable<XMod.XSalarie> DSNMonthXmls
		{
			get
			{
				return _dsnMonthxmls;
			}
		}

		/// <summary>
		/// Get the most recent value of the "Matricule" field.
		/// </summary>
		public string Matricule
		{
			get
			{
				if ( !_dsnMonthxmls.Any() )
				{
					return null;
				}
				return _dsnMonthxmls.Last().Matricule;
			}
		}

		/// <summary>
		/// Get the most recent value of the "Nom d'usage" field.
		/// </summary>
		public string NomUsage
		{
			get
			{
				if ( !_dsnMonthxmls.Any() )
				{
					return null;
				}
				return _dsnMonthxmls.Last().NomUsage;
			}
		}

		/// <summary>
		/// Get the most recent value of the "Prenom" field.
		/// </summary>
		public string Prenoms
		{
			get
			{
				if ( !_dsnMonthxmls.Any() )
				{
					return null;
				}
				return _dsnMonthxmls.Last().Prenoms;
			}
		}

		/// <summary>
		/// Get a value indicating whether this salarie has multiple contrats over the periods.
		/// </summary>
		public bool IsMultiContrat
		{
			get
			{
				return Contrats.Count > 1;
			}
		}

		private ContratCollection _contrats;
		/// <summary>
		/// Get all contrats that constitute this entity.
		/// </summary>
		public ContratCollection Contrats
		{
			get
			{
				if ( _contrats == null )
				{
					_contrats = new ContratCollection();
					foreach ( var salarie in _dsnMonthxmls )
					{
						_contrats.AddDSNMonth( this, salarie.Contrats );
					}
				}
				return _contrats;
			}
		}

		private BulletinCollection _bulletins;
		/// <summary>
		/// Get all bulletins that constitute this entity.
		/// </summary>
		public BulletinCollection Bulletins
		{
			get
			{
				if ( _bulletins == null )
				{
					_bulletins = new BulletinCollection();
					foreach ( var salarie in _dsnMonthxmls )
					{
						_bulletins.AddDSNMonth( this, salarie.Bulletins );
					}
				}
				return _bulletins;
			}
		}

		private AncienneteCollection _anciennetes;
		/// <summary>
		/// Get all anciennetes that constitute this entity. 
		/// </summary>
		public AncienneteCollection Anciennetes
		{
			get
			{
				if ( _anciennetes == null )
				{
					_anciennetes = new AncienneteCollection();
					foreach ( var salarie in _dsnMonthxmls )
					{
						_anciennetes.AddDSNMonth( this, salarie.Anciennetes );
					}
				}
				return _anciennetes;
			}
		}

		/// <summary>
		/// Get the most recent <see cref="Contrat"/> with STC which has ended.
		/// </summary>
		public Contrat LastContratWithSTC
		{
			get
			{
				return Contrats
					.Where( c => c.HasFinContrat )
					.LastOrDefault()
					;
			}
		}

		public Salarie( XMod.XSalarie salarie )
			:
			base( salarie )
		{
		}

		/// <summary>
		/// Add new bulletin.
		/// </summary>
		public Bulletin AddNewBulletin( DateTime? datePaiement )
		{
			_bulletins = null;
			var xbull = _dsnMonthxmls.First().AddBulletin();
			xbull.Versement = datePaiement;
			xbull.RNF = 0.0m;
			xbull.Montant = 0.0m;
			xbull.TauxPAS = 0.0m;
			xbull.TypeTauxPAS = "99";
			xbull.MontantPAS = 0.0m;
			return new Bulletin( this, xbull );
		}

		/// <summary>
		/// Add new bulletin.
		/// </summary>
		public Bulletin AddCompatibleBulletin( Bulletin sourceBulletin, DateTime? datePaiement )
		{
			_bulletins = null;
			var newbull = AddNewBulletin( datePaiement );
			if ( datePaiement != null )
			{
				newbull.LastDSNXml.Versement = datePaiement;
			}
			newbull.CopyDefaultRemunerationsFrom( sourceBulletin.Remunerations, true );

			return newbull;
		}

		internal Contrat AddCompatibleContrat( Contrat sourceContrat )
		{
			_contrats = null;
			var xcontrat = _dsnMonthxmls.First().AddContrat();
			xcontrat.CopyRubricsFrom( sourceContrat.LastDSNXml );
			var result = new Contrat( this, xcontrat );

			// add closed end contrat
			if ( sourceContrat.HasFinContrat )
			{
				result.AddCompatibleFinContrat( sourceContrat.FinContrats.Last() );
			}

			// add retraite compl
			foreach ( var source in sourceContrat.RetraiteCompls )
			{
				result.AddCompatibleRetraiteCompl( source );
			}

			return result;
		}

		internal Anciennete AddCompatibleAnciennete( Anciennete sourceAnciennete )
		{
			_anciennetes = null;
			var xanciennete = _dsnMonthxmls.First().AddAnciennete();
			xanciennete.CopyRubricsFrom( sourceAnciennete.LastDSNXml );
			return new Anciennete( this, xanciennete );
		}

		public bool HasAnciennetesFor( string contrat )
		{
			return Anciennetes.Where( a => a.IsFor( contrat ) ).Any();
		}

		public bool HasCompatibleAnciennete( Anciennete other )
		{
			return Anciennetes.Where( e => e.IsMatching( other.LastDSNXml ) ).Any();
		}

		public void AddCompatibleAnciennetes( AncienneteCollection other, string contrat )
		{
			foreach ( var o in other )
			{
				if ( o.IsFor( contrat )
					&& !HasCompatibleAnciennete( o )
					)
				{
					AddCompatibleAnciennete( o );
				}
			}
		}

		public bool HasContrat( string numContrat )
		{
			return Contrats.Where( c => string.Equals( c.Numero, numContrat, StringComparison.InvariantCultureIgnoreCase ) ).Any();
		}

		internal void EnsureCompatibleContrat( ContratCollection sourceContrats, string numContrat )
		{
			if ( !HasContrat( numContrat ) )
			{
				var theSource = sourceContrats
					.Where( c => string.Equals( c.Numero, numContrat, StringComparison.InvariantCultureIgnoreCase ) )
					.Where( c => c.HasFinContrat )
					.LastOrDefault();
				if ( theSource != null )
				{
					AddCompatibleContrat( theSource );
				}
			}
		}

		internal void EnsureUniqueNumerosBulletin()
		{
			var bulls = Bulletins;
			var count = bulls.Count;
			if ( count > 1 )
			{
				for ( int i = 0; i < count; i++ )
				{
					bulls[ i ].LastDSNXml.Numero = i + 1;
				}
			}
		}

		/// <summary>
		/// Get the last <see cref="Bulletin"/> for a contrat.
		/// </summary>
		/// <param name="contrat">The contrat number.</param>
		public Bulletin LastBulletin( string contrat )
		{
			if ( contrat == null )
			{
				return Bulletins.LastOrDefault();
			}
			return Bulletins.Where( b => b.CommonContrat == null || b.CommonContrat == contrat ).LastOrDefault();
		}

		/// <summary>
		/// Find a matching <see cref="Bulletin"/> to a bulletin of another <see cref="Salarie"/> Entity.
		/// </summary>
		/// <param name="sourceBulletin">The bulletin to match.</param>
		/// <returns>A best matching item or NULL.</returns>
		public Bulletin FindMatchingBulletin( Bulletin sourceBulletin )
		{
			return Bulletins.FindMatching( sourceBulletin );
		}

		/// <summary>
		/// Perform a matching to another <see cref="XMod.XSalarie"/> with unspecified Siren.
		/// </summary>
		public override bool IsMatching( XMod.XSalarie other )
		{
			return string.Equals( Matricule, other.Matricule, StringComparison.InvariantCultureIgnoreCase );
		}

		public bool Equals( Salarie other )
		{
			return string.Equals( Matricule, other.Matricule, StringComparison.InvariantCultureIgnoreCase );
		}

		public override string ToString()
		{
			return string.Format( "{0} {1}", Prenoms, NomUsage );
		}
	}

	public class SalarieCollection
		:
		EntityCollection< Salarie, XMod.XSalarie >
	{
		public SalarieCollection()
			:
			base()
		{
		}

		public SalarieCollection( IEnumerable<XMod.XSalarie> s )
			:
			base( s )
		{
		}

		public void Merge( SalarieCollection other )
		{
			foreach ( var sother in other )
			{
				foreach ( var s in sother.DSNMonthXmls )
				{
					AddDSNMonth( s );
				}
			}
		}

		protected override Salarie AllocEntity( XMod.XSalarie xml )
		{
			return new Salarie( xml );
		}
	}
}
