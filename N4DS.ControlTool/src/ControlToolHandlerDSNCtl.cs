/*
 * Attaches each anomaly of a DSN control report to the rubrique or group it concerns in the data
 * model. Analyze loads the report and looks up each anomaly's line in the caller's
 * line-to-rubrique map. It then tries, in order: an exact single-code match on that rubrique; a
 * climb through parent groups from that rubrique and from the previous line's rubrique; an
 * employee or company group chosen by Matricule or NIR; and finally a code-prefix match.
 * ProcessGroupe performs the climb, and Convert builds each ControlToolError.
 */
using System;
using System.Collections.Generic;
using N4DS.Database;
using N4DS.Database.Errors;
using N4DS.Norme;
using Rubrique = N4DS.Database.Rubrique;
using SousGroupe = N4DS.Database.SousGroupe;

namespace N4DS.ControlTool
{
    class ControlToolHandlerDSNCtl : ControlToolHandlerDADSUCtl
    {
        internal ControlToolHandlerDSNCtl( ControlToolDescription tool )
            : base( tool )
        {
        }

		public override ControlToolsErrors Analyze( string filebilan, Dictionary< int, Rubrique > lineToRub )
		{
			CSVDSNCTL csv = new CSVDSNCTL( filebilan );
			IEnumerable< CSVDSNCTL.Anomalie > anomalies = csv.Anomalies;
			ControlToolsErrors errors = null;

			if ( anomalies != null )
			{
				errors = new ControlToolsErrors();

				foreach ( CSVDSNCTL.Anomalie anomalie in anomalies )
				{
					// Anomalies on lines absent from lineToRub are skipped and never reported.
					int nLine = anomalie.LineNumber;

					if ( lineToRub.ContainsKey( nLine ) )
					{
						Rubrique rub = lineToRub[ nLine ];

						//Cas normal : le code de l'anomalie correspond au code de la rubrique
						if ( anomalie.HeadingCodes.Length <= 1 && Array.Exists( anomalie.HeadingCodes, code => code == rub.Code ) )
							errors.Add( Description, rub, Convert( anomalie ) );
						else
						{
							bool matched = false;

							// When the previous line is mapped, the fallback chain below ends with
							// the file's first sous-groupe, so the loop normally stops on the
							// first code. Later codes are reached only when that line is unmapped.
							foreach ( string code in anomalie.HeadingCodes )
							{
								//Autre règle : les anomalies se rattachent à un code de groupe (avec la hiérarchie des groupes)
								//(c.f. Demande 77980)
								if ( ProcessGroupe( errors, rub.Parent, code, Convert( anomalie ), ( anomalie.HeadingCodes.Length > 1 ) ) )
								{
									matched = true;
									break;
								}

								//2017-04-26 :  Nous sommes parfois en décalage (test de la veille)
								if ( lineToRub.ContainsKey( nLine - 1 ) )
								{
									Rubrique previousRub = lineToRub[ nLine - 1 ];

									if ( ProcessGroupe( errors, previousRub.Parent, code, Convert( anomalie ), ( anomalie.HeadingCodes.Length > 1 ) ) )
									{
										matched = true;
										break;
									}

									SousGroupe grp = null;

									// Matricule is preferred over NIR, and the rubrique whose
									// employee identity matches supplies the group.
									if ( !String.IsNullOrEmpty( anomalie.Matricule ) )
									{
										if ( anomalie.Matricule == rub.Matricule )
											grp = rub.Employe;
										else if ( anomalie.Matricule == previousRub.Matricule )
											grp = previousRub.Employe;
									}
									else if ( !String.IsNullOrEmpty( anomalie.NIR ) )
									{
										if ( anomalie.NIR == rub.NIR )
											grp = rub.Employe;
										else if ( anomalie.NIR == previousRub.NIR )
											grp = previousRub.Employe;
									}

									if ( grp == null )
										grp = rub.Employe;
									if ( grp == null )
										grp = previousRub.Employe;
									if ( grp == null )
										grp = rub.Entreprise;
									if ( grp == null )
										grp = previousRub.Entreprise;
									if ( grp == null )
										grp = rub.Fichier.SousGroupes[0];

									if ( grp != null )
									{
										errors.Add( Description, grp, Convert( anomalie ) );
										matched = true;
										break;
									}
								}
							}

							//Autres codes : les anomalies se rattachent à un code de rubrique
							//(c.f. Demande 77980)
							if ( !matched )
							{
								// Prefix match for single-code anomalies only, so code X.Y matches
								// rubrique X.Y.Z.
								if ( anomalie.HeadingCodes.Length <= 1 && Array.Exists( anomalie.HeadingCodes, code => rub.Code.StartsWith( code ) ) )
								{
									errors.Add( Description, rub, Convert( anomalie ) );
									matched = true;
								}
							}
						}
					}
				}
			}

			return errors;
		}

		private ControlToolError Convert( CSVDSNCTL.Anomalie anomalie )
		{
			ControlToolError error = new ControlToolError();

			switch ( anomalie.Level )
			{
				case CSVDSNCTL.Anomalie.LevelType.Error: error.Severity = MessageType.Error; break;
				case CSVDSNCTL.Anomalie.LevelType.Warning: error.Severity = MessageType.Warning; break;
				case CSVDSNCTL.Anomalie.LevelType.Information: error.Severity = MessageType.Information; break;
				default: throw new NotImplementedException();
			}

			error.Message = anomalie.Message;

			return error;
		}

		/// <summary>
		/// grp must not be null, because its NIR is read before the loop. The climb stops at a
		/// group whose parent has a different NIR, and the anomaly goes on that group. The method
		/// returns false only when it walks past the root without a match while every ancestor
		/// shared the starting NIR.
		/// </summary>
		private bool ProcessGroupe( ControlToolsErrors errors, SousGroupe grp, string code, ControlToolError anomalie, bool forceGroupe )
		{
			string nir = grp.NIR;

			while ( grp != null && grp.Code != code )
			{

				Rubrique rub = grp.GetRubriqueRecursive( code );

				if ( rub != null )
				{
					if ( forceGroupe )
						errors.Add( Description, grp, anomalie );
					else
						errors.Add( Description, rub, anomalie );

					return true;
				}
				else if ( grp.Parent != null && !String.Equals( grp.Parent.NIR, nir ) )	// nir permet de ne pas remonter trop haut dans les groupes
				{
					errors.Add( Description, grp, anomalie );
					return true;
				}

				grp = grp.Parent;
			}

			if ( grp != null && grp.Code == code )
			{
				errors.Add( Description, grp, anomalie );
				return true;
			}

			return false;
		}
    }
}
