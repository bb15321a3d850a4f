/*
 * Copies into a target declaration the negated assiette of each code "075" cotisation in the
 * regularisation bulletins whose assiette is non-zero, whose montant is zero and whose IdOPS is
 * blank. For each such cotisation, Run finds or creates the matching salarie, ended contrat,
 * bulletin and base assujettie in the target, in that order. It then adds the offsetting
 * cotisation unless an equivalent one already exists. Each lookup checks a source-to-result
 * dictionary first and then the target, so later cotisations reuse what earlier ones found or
 * created. These maps are never cleared, so they carry over between calls to Run. NeedFix applies
 * the same "075" test to a declaration or a bulletin.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FixDSN_Maladie_doublee.Entities;
using FixDSN_Maladie_doublee.Utilities;
using MOD = FixDSN_Maladie_doublee.XSchema;

namespace FixDSN_Maladie_doublee.Engine
{
	public class FixEngine
	{
		/// <summary>
		/// Copied into an array at construction, so Run works on a fixed snapshot of the sequence
		/// passed in.
		/// </summary>
		Bulletin[] RegulBulletins { get; }

		public FixEngine( IEnumerable<Bulletin> regulBulletins )
		{
			RegulBulletins = regulBulletins.ToArray();
		}

		Dictionary<Salarie, Salarie> _mapSalarie = new Dictionary<Salarie, Salarie>();  // source => result
		/// <summary>
		/// Keyed by target salarie and contrat number. It holds both bulletins found in the target
		/// and bulletins created by Run, and every value gets the clean-up at the end of Run.
		/// </summary>
		Dictionary<Tuple<Salarie, string>, Bulletin> _mapBulletin = new Dictionary<Tuple<Salarie, string>, Bulletin>();  // source => result

		Dictionary<BaseAssujettie, BaseAssujettie> _mapBaseAssujettie = new Dictionary<BaseAssujettie, BaseAssujettie>();  // source => result

		Dictionary<Cotisation, Cotisation> _mapCotisation = new Dictionary<Cotisation, Cotisation>();  // source => result

		/// <summary>
		/// Cache key that pairs a source base with the montant sought, so the same base looked up
		/// with two different amounts gets separate entries.
		/// </summary>
		class FixedBaseAssujettie
			:
			BaseAssujettie,
			IEquatable<FixedBaseAssujettie>
		{
			public decimal FixedMontant { get; }

			public FixedBaseAssujettie( Bulletin bulletin, MOD.XBaseAssujettie baseAssujettie, decimal fixedMontant )
				:
				base( bulletin, baseAssujettie )
			{
				FixedMontant = fixedMontant;
			}

			public bool Equals( FixedBaseAssujettie other )
			{
				return base.Equals( other )
					&& FixedMontant == other.FixedMontant
					;
			}
		}
		Dictionary<FixedBaseAssujettie, BaseAssujettie> _mapFixedBaseAssujettie = new Dictionary<FixedBaseAssujettie, BaseAssujettie>();  // source => result

		/// <summary>
		/// Cache key like FixedBaseAssujettie, adding both the sought assiette and montant to the
		/// cotisation comparison.
		/// </summary>
		class FixedCotisation
			:
			Cotisation,
			IEquatable<FixedCotisation>
		{
			public decimal FixedAssiette { get; }
			public decimal FixedMontant { get; }

			public FixedCotisation( BaseAssujettie baseAssujettie, MOD.XCotisation cotisation, decimal fixedAssiette, decimal fixedMontant )
				:
				base( baseAssujettie, cotisation )
			{
				FixedAssiette = fixedAssiette;
				FixedMontant = fixedMontant;
			}

			public bool Equals( FixedCotisation other )
			{
				return base.Equals( other )
					&& FixedAssiette == other.FixedAssiette
					&& FixedMontant == other.FixedMontant
					;
			}
		}
		Dictionary<FixedCotisation, Cotisation> _mapFixedCotisation = new Dictionary<FixedCotisation, Cotisation>();  // source => result

		public void Run( Declaration targetDeclaration, FixLog log )
		{
			foreach ( var regulBulletin in RegulBulletins )
			{
				// Null assiette or montant counts as 0, so a cotisation qualifies only with a real
				// non-zero assiette, a null or zero montant and no IdOPS.
				foreach ( var c075 in regulBulletin
					.GetCotisations( "075" )
					.Where( s => ( s.Assiette ?? 0m ) != 0m && ( s.Montant ?? 0m ) == 0m && string.IsNullOrWhiteSpace( s.IdOPS ) )
					)
				{
					// The offset to post: an assiette of 1200.00 gives -1200.00.
					var diffAssiette = -( c075.Assiette ?? 0.0m );

					var targetContrat = c075.BaseAssujettie.TargetContrat;

					var targetSalarie = c075.Salarie;
					var salarie = MatchingSalarie( targetDeclaration, targetSalarie );
					if ( salarie == null )
					{
						// The target has no matching salarie, so one is added from the source and
						// mapped, letting later cotisations of the same source salarie reuse it
						// instead of adding another.
						salarie = targetDeclaration.AddCompatibleSalarie( targetSalarie );
						_mapSalarie.Add( targetSalarie, salarie );

						log.Add( new FixLogActionRepeatSalarie( regulBulletin, targetSalarie ) );
					}

					// Only anciennetes tied to this contrat that the target lacks are copied.
					salarie.AddCompatibleAnciennetes( targetSalarie.Anciennetes, targetContrat );

					// add contrat terminé seulement !!!
					salarie.EnsureCompatibleContrat( targetSalarie.Contrats, targetContrat );

					// get BULLETIN
					var targetBulletin = BestBulletin( salarie, targetContrat );
					if ( targetBulletin == null )
					{
						// Payment date is the Versement of the salarie's last bulletin for the
						// contrat or, failing that, the declaration's last MPD entry.
						var dateReference = salarie.LastBulletin( targetContrat )?.Versement ?? targetDeclaration?.MPD?.Last();
						targetBulletin = salarie.AddCompatibleBulletin( regulBulletin, dateReference );
						// Renumbers all the salarie's bulletins 1..n when there is more than one,
						// so the new bulletin gets a distinct number.
						salarie.EnsureUniqueNumerosBulletin();
						if ( targetBulletin != null )
							_mapBulletin.Add( new Tuple<Salarie, string>( salarie, targetContrat ), targetBulletin );

						log.Add( new FixLogActionRepeatBulletin( regulBulletin ) );
					}

					// Creation can still fail; the cotisation is then logged as not set and
					// skipped.
					if ( targetBulletin == null )
					{
						// log it
						log.Add( new FixLogActionNotSetCotisation( regulBulletin, diffAssiette, true ) );
						continue;
					}

					// get BASE ASSUJETTIE
					var sourceBase = c075.BaseAssujettie;
					// Looks for the target base with the negated source montant: a source base of
					// 1500.00 matches a target base of -1500.00, and a newly added base gets that
					// amount too.
					var targetBase = MatchingBaseAssujettie( targetBulletin, sourceBase, -( sourceBase.Montant ?? 0.0m ) );
					if ( targetBase == null )
					{
						targetBase = targetBulletin.AddCompatibleBaseAssujettie( sourceBase, -( sourceBase.Montant ?? 0.0m ) );
						_mapBaseAssujettie.Add( sourceBase, targetBase );

						log.Add( new FixLogActionRepeatBase( regulBulletin, sourceBase ) );
					}

					// GET COTISATION ( MULTIPLE IN SENSE )

					var matchingCotisation = MatchingCotisation( targetBase, c075, diffAssiette, 0.0m );
					// A new cotisation with the source code and IdOPS is added only when no
					// equivalent one (assiette diffAssiette, montant 0) exists, so an offset
					// already present is not posted twice.
					if ( matchingCotisation == null )
					{
						matchingCotisation = targetBase.AddCotisation( c075.Code, c075.IdOPS, diffAssiette, 0.0m );

						log.Add( new FixLogActionSetCotisation( regulBulletin, matchingCotisation, diffAssiette ) );
					}
					else
					{
						// log it !!!
						log.Add( new FixLogActionNotSetCotisation( regulBulletin, diffAssiette, false ) );
					}

					// add missing base (if any)
					if ( targetBulletin.FindMatchingBaseAssujettie( sourceBase.TargetContrat, "02", sourceBase.DebutRattachement, sourceBase.FinRattachement ) == null )
					{
						// The bulletin must also carry a base of code "02" for the same contrat
						// and rattachement period; when missing, it is added with montant 0.
						targetBulletin.AddBaseAssujettie( sourceBase.TargetContrat, "02", sourceBase.DebutRattachement, sourceBase.FinRattachement, 0.0m );

						log.Add( new FixLogActionRepeatBase( regulBulletin, sourceBase ) );
					}
				}
			}

			// Runs once all cotisations are placed, over every bulletin reached by Run, whether
			// found or created.
			foreach ( var targetBulletin in _mapBulletin.Values )
			{
				targetBulletin.RemoveUselessContratsInBasesAssujetties();
			}
		}

		/// <summary>
		/// Applies the filter used in Run to a whole parsed declaration, to tell whether it holds
		/// any cotisation to offset.
		/// </summary>
		public static bool NeedFix( MOD.XDSN d )
		{
			return d.HasCotisation( "075", c => ( c.Assiette ?? 0m ) != 0m && ( c.Montant ?? 0m ) == 0m && string.IsNullOrWhiteSpace( c.IdOPS ) );
		}

		public static bool NeedFix( Bulletin b )
		{
			return b.HasCotisation( "075", c => ( c.Assiette ?? 0m ) != 0m && ( c.Montant ?? 0m ) == 0m && string.IsNullOrWhiteSpace( c.IdOPS ) );
		}

		/// <summary>
		/// A target match is cached but a miss is not, which lets Run map the salarie it adds
		/// afterwards without a duplicate key.
		/// </summary>
		Salarie MatchingSalarie( Declaration targetDeclaration, Salarie sourceSalarie )
		{
			// look in map cache 1st
			if ( _mapSalarie.TryGetValue( sourceSalarie, out var salarie ) )
			{
				return salarie;
			}

			// look in target declaration next
			salarie = targetDeclaration.FindMatchingSalarie( sourceSalarie );
			if ( salarie != null )
			{
				_mapSalarie.Add( sourceSalarie, salarie );
			}
			return salarie;
		}

		/// <summary>
		/// Without a cache hit, takes the salarie's last bulletin for the contrat, which can also
		/// be one with no common contrat. A found bulletin has its bases forced to target contrats
		/// once, before caching, so later hits skip that step.
		/// </summary>
		Bulletin BestBulletin( Salarie targetSalarie, string numContrat )
		{
			var key = new Tuple<Salarie, string>( targetSalarie, numContrat );
			if ( _mapBulletin.TryGetValue( key, out var bulletin ) )
			{
				return bulletin;
			}
			bulletin = targetSalarie.LastBulletin( numContrat );
			if ( bulletin != null )
			{
				bulletin.ForceTargetContratsInBaseAssujetties();

				_mapBulletin.Add( key, bulletin );
			}
			return bulletin;
		}

		BaseAssujettie MatchingBaseAssujettie( Bulletin targetBulletin, BaseAssujettie sourceBaseAssujettie )
		{
			// look in map cache 1st
			if ( _mapBaseAssujettie.TryGetValue( sourceBaseAssujettie, out var baseAssujettie ) )
			{
				return baseAssujettie;
			}

			// look in target bulletin next
			baseAssujettie = targetBulletin.FindMatchingBaseAssujettie( sourceBaseAssujettie );
			if ( baseAssujettie != null )
			{
				_mapBaseAssujettie.Add( sourceBaseAssujettie, baseAssujettie );
			}
			return baseAssujettie;
		}

		/// <summary>
		/// Same cache-then-target lookup, keyed on the source base plus the sought montant via
		/// FixedBaseAssujettie.
		/// </summary>
		BaseAssujettie MatchingBaseAssujettie( Bulletin targetBulletin, BaseAssujettie sourceBaseAssujettie, decimal montant )
		{
			// look in map cache 1st
			var value = new FixedBaseAssujettie( sourceBaseAssujettie.Bulletin, sourceBaseAssujettie.LastDSNXml, montant );
			if ( _mapFixedBaseAssujettie.TryGetValue( value, out var baseAssujettie ) )
			{
				return baseAssujettie;
			}

			// look in target bulletin next
			baseAssujettie = targetBulletin.FindMatchingBaseAssujettie( sourceBaseAssujettie, montant );
			if ( baseAssujettie != null )
			{
				_mapFixedBaseAssujettie.Add( value, baseAssujettie );
			}
			return baseAssujettie;
		}

		/// <summary>
		/// Key combines the source cotisation's base and XML with the sought assiette and montant;
		/// only matches found in the target base are cached.
		/// </summary>
		Cotisation MatchingCotisation( BaseAssujettie targetBase, Cotisation sourceCotisation, decimal assiette, decimal montant )
		{
			// look in map cache 1st
			var value = new FixedCotisation( sourceCotisation.BaseAssujettie, sourceCotisation.LastDSNXml, assiette, montant );
			if ( _mapFixedCotisation.TryGetValue( value, out var cotisation ) )
			{
				return cotisation;
			}

			// look in target base next
			cotisation = targetBase.FindMatchingCotisation( sourceCotisation, assiette, montant );
			if ( cotisation != null )
			{
				_mapFixedCotisation.Add( value, cotisation );
			}
			return cotisation;
		}
	}
}
