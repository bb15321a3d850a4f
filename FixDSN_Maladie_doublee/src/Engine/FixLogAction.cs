/*
 * Log entries that describe the changes the fix engine makes to a target declaration. Each entry
 * keeps the source bulletin and supplies a French description, whether it is shown on screen, and
 * whether it needs committing (true unless overridden). ToString writes the bulletin and the
 * description as two quoted fields joined by a semicolon. Of the subclasses shown, only the
 * salarie entry appears on screen.
 */
using System;
using System.Linq;

namespace FixDSN_Maladie_doublee.Engine
{
	public abstract class FixLogAction
	{
		/// <summary>
		/// Wraps the text in double quotes and doubles any inner quote, so a"b becomes "a""b" and a
		/// semicolon inside stays within its field.
		/// </summary>
		protected static string Quoted( object o )
		{
			return "\"" + o.ToString().Replace( "\"", "\"\"" ) + "\"";
		}

		public abstract string Description { get; }

		public abstract bool OnScreen { get; }

		public virtual bool NeedCommit
		{
			get
			{
				return true;
			}
		}

		public FixDSN_Maladie_doublee.Entities.Bulletin Bulletin
		{
			get;
		}

		public FixLogAction( FixDSN_Maladie_doublee.Entities.Bulletin sourceBulletin )
		{
			Bulletin = sourceBulletin;
		}

		/// <summary>
		/// Produces one line such as "&lt;bulletin&gt;";"&lt;description&gt;", using each object's
		/// own ToString.
		/// </summary>
		public override string ToString()
		{
			return string.Join( ";", new string[]
			{
				Quoted( Bulletin ),
				Quoted( Description ),
			} );
		}
	}

	public class FixLogActionAddBaseAssujettie
		:
		FixLogAction
	{
		FixDSN_Maladie_doublee.Entities.BaseAssujettie AddedBase { get; }

		public override bool OnScreen
		{
			get
			{
				return false;
			}
		}

		public override string Description
		{
			get
			{
				return string.Format(
					"Ajout de la base assujettie {0} rattachée à la période {1:d} au {2:d}",
					AddedBase.Code,
					AddedBase.DebutRattachement,
					AddedBase.FinRattachement
					);
			}
		}

		public FixLogActionAddBaseAssujettie(
			FixDSN_Maladie_doublee.Entities.Bulletin sourceBulletin,
			FixDSN_Maladie_doublee.Entities.BaseAssujettie addedBase
			)
			:
			base( sourceBulletin )
		{
			AddedBase = addedBase;
		}
	}

	/// <summary>
	/// Text is identical to FixLogActionAddBaseAssujettie: the source base's code and rattachement
	/// dates, formatted as short dates.
	/// </summary>
	public class FixLogActionRepeatBase
		:
		FixLogAction
	{
		FixDSN_Maladie_doublee.Entities.BaseAssujettie Source { get; }

		public override bool OnScreen
		{
			get
			{
				return false;
			}
		}

		public override string Description
		{
			get
			{
				return string.Format(
					"Ajout de la base assujettie {0} rattachée à la période {1:d} au {2:d}",
					Source.Code,
					Source.DebutRattachement,
					Source.FinRattachement
					);
			}
		}

		public FixLogActionRepeatBase(
			FixDSN_Maladie_doublee.Entities.Bulletin sourceBulletin,
			FixDSN_Maladie_doublee.Entities.BaseAssujettie sourceBase
			)
			:
			base( sourceBulletin )
		{
			Source = sourceBase;
		}
	}

	/// <summary>
	/// The description reuses the source bulletin's own Description, since no other data is stored.
	/// </summary>
	public class FixLogActionRepeatBulletin
		:
		FixLogAction
	{
		public override bool OnScreen
		{
			get
			{
				return false;
			}
		}

		public override string Description
		{
			get
			{
				return "Ajout d'un bulletin de régularisation " + Bulletin.Description;
			}
		}

		public FixLogActionRepeatBulletin(
			FixDSN_Maladie_doublee.Entities.Bulletin sourceBulletin
			)
			:
			base( sourceBulletin )
		{
		}
	}

	/// <summary>
	/// Describes an ended contrat copied from a source, with the text taken from the contrat's
	/// Description.
	/// </summary>
	public class FixLogActionRepeatContrat
		:
		FixLogAction
	{
		FixDSN_Maladie_doublee.Entities.Contrat Source { get; }

		public override bool OnScreen
		{
			get
			{
				return false;
			}
		}

		public override string Description
		{
			get
			{
				return "Ajout du contrat terminé " + Source.Description;
			}
		}

		public FixLogActionRepeatContrat(
			FixDSN_Maladie_doublee.Entities.Bulletin sourceBulletin,
			FixDSN_Maladie_doublee.Entities.Contrat sourceContrat
			)
			:
			base( sourceBulletin )
		{
			Source = sourceContrat;
		}
	}

	/// <summary>
	/// The salarie appears through its ToString, that is, its first names followed by its usage
	/// name.
	/// </summary>
	public class FixLogActionRepeatSalarie
		:
		FixLogAction
	{
		FixDSN_Maladie_doublee.Entities.Salarie Source { get; }

		public override bool OnScreen
		{
			get
			{
				return true;
			}
		}

		public override string Description
		{
			get
			{
				return string.Format( "Ajout du salarié sorti {0}", Source );
			}
		}

		public FixLogActionRepeatSalarie(
			FixDSN_Maladie_doublee.Entities.Bulletin sourceBulletin,
			FixDSN_Maladie_doublee.Entities.Salarie sourceSalarie
			)
			:
			base( sourceBulletin )
		{
			Source = sourceSalarie;
		}
	}
}
