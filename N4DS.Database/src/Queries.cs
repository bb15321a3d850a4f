/*
 * Resolves a rubrique code to a display value, through a norme query whose SELECT names that code
 * or otherwise through the starting sous-groupe's own Get. Get turns the query's FROM into a
 * sous-groupe code filter and its WHERE into a value match between a rubrique of the starting
 * sous-groupe and one beside each candidate.
 */
using System;
using System.Collections.Generic;

namespace N4DS.Database {

    /// <summary>
    /// REQUET defined in NORME as a key instead of IGetValue works with a full sous-groupe information
    /// </summary>
    public class Queries : IGetValue<string, string> {
        public Queries(SousGroupe ssgrp, IEnumerable<N4DS.Norme.Query> queries) {
            SousGroupeInitial = ssgrp;
            QueriesNorme = new SortedDictionary<string, N4DS.Norme.Query>();

            if (queries != null) {
                foreach (N4DS.Norme.Query query in queries) {
                    // Add for all rubriques
                    if (!string.IsNullOrEmpty(query.SELECT)) {
                        IEnumerable<string> rubCodes = query.SELECT.Split(' ');
                        foreach (string s in rubCodes) {
                            // Example: SELECT "A B" maps both A and B to this query; a code named
                            // by several queries keeps the last one.
                            QueriesNorme[s] =  query;
                        }
                    }
                }
            }
        }

        public SousGroupe SousGroupeInitial { get; private set; }

        public SortedDictionary<string, N4DS.Norme.Query> QueriesNorme { get; private set; }

        #region IGetValue<string,string> Membres

        public string Get(string rubCode) {
            N4DS.Norme.Query query;
            if (QueriesNorme.TryGetValue(rubCode, out query) && query != null) {

                Predicate<SousGroupe> conditionSousGroupe = delegate(SousGroupe currentSsGrp) {
                    return currentSsGrp.Code == query.FROM;
                };

                if (string.IsNullOrEmpty(query.FROM)) {
                    conditionSousGroupe = null;
                }

                Rubrique rubinitiale = null;
                // rubinitiale is captured here and assigned below, before QueryRubrique runs the
                // predicate; a missing rubrique on either side rejects the candidate.
                Predicate<Rubrique> conditionRubrique =
                    delegate(Rubrique foundRub) {
                        Rubrique rubrique = foundRub.Parent.GetRubriqueDirect(query.WHERE.RubriqueCible);
                        return rubinitiale != null && rubrique != null && rubinitiale.SafeValue == rubrique.SafeValue;
                    };

                if (query.WHERE == null || String.IsNullOrEmpty(query.WHERE.RubriqueInitiale) || String.IsNullOrEmpty(query.WHERE.RubriqueCible)) {
                    conditionRubrique = null;
                } else {
                    rubinitiale = this.SousGroupeInitial.GetRubriqueDirect(query.WHERE.RubriqueInitiale);
                }

                Rubrique recherche = this.SousGroupeInitial.QueryRubrique(rubCode, conditionSousGroupe, conditionRubrique, null);

                // An empty found value yields string.Empty, not a fallback to
                // SousGroupeInitial.Get.
                if (recherche != null && !string.IsNullOrEmpty(recherche.SafeValue)) {
                    return recherche.DisplayValue;
                }
            } else if (SousGroupeInitial != null) {
                return SousGroupeInitial.Get(rubCode);
            }
            return string.Empty;
        }

        #endregion
    }
}
