/*
 * Represents one employee pay slip whose XML can appear in several DSN months, merged into a
 * single entity. Scalar values come from the last month's XML, while contribution bases and
 * remunerations are collections built lazily from every month. The cotisation arrays are flattened
 * from those bases and cached, including once per code. Mutators append new XML to the first month
 * and then null the affected caches, so each later read rebuilds from the XML; this is why adding
 * a base also clears the cotisation caches.
 */
using FixDSN_Maladie_doublee.XSchema;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FixDSN_Maladie_doublee.Entities
{
    public class Bulletin : ChildEntity<Salarie, XSchema.XBulletin>, IEquatable<Bulletin>
    {
        #region Properties

        public Salarie Salarie => Parent;
        /// <summary>
        /// Each of these reads the last month's XML and yields null when no month is held.
        /// </summary>
        public DateTime? Versement => _dsnMonthxmls.Any() ? _dsnMonthxmls.Last().Versement : (DateTime?)null;
        public decimal? RNF => _dsnMonthxmls.Any() ? _dsnMonthxmls.Last().RNF : (decimal?)null;
        public int? Numero => _dsnMonthxmls.Any() ? _dsnMonthxmls.Last().Numero : (int?)null;
        public decimal? Montant => _dsnMonthxmls.Any() ? _dsnMonthxmls.Last().Montant : (decimal?)null;

        public decimal? TauxPAS => _dsnMonthxmls.Any() ? _dsnMonthxmls.Last().TauxPAS : (decimal?)null;
        public string TypeTauxPAS => _dsnMonthxmls.Any() ? _dsnMonthxmls.Last().TypeTauxPAS : null;
        public decimal? MontantPAS => _dsnMonthxmls.Any() ? _dsnMonthxmls.Last().MontantPAS : null;

        public string Description => _dsnMonthxmls.Any() ? _dsnMonthxmls.Last().ToString() : string.Empty;
        public string CommonContrat => _dsnMonthxmls.Any() ? _dsnMonthxmls.Last().CommonContrat : null;

        BaseAssujettieCollection _baseAssujetties = null;
        public BaseAssujettieCollection BaseAssujetties
        {
            get
            {
                // Merged through AddDSNMonth on first read, so a base present in several months
                // becomes one BaseAssujettie; AddBaseAssujettie and AddCompatibleBaseAssujettie
                // reset it.
                if (_baseAssujetties == null)
                {
                    _baseAssujetties = new BaseAssujettieCollection();
                    foreach (var bulletin in _dsnMonthxmls)
                        _baseAssujetties.AddDSNMonth(this, bulletin.BaseAssujetties);
                }
                return _baseAssujetties;
            }
        }

        RemunerationCollection _remunerations = null;
        public RemunerationCollection Remunerations
        {
            get
            {
                if (_remunerations == null)
                {
                    _remunerations = new RemunerationCollection();
                    foreach (var bulletin in _dsnMonthxmls)
                        _remunerations.AddDSNMonth(this, bulletin.Remunerations);
                }
                return _remunerations;
            }
        }

        Cotisation[] _cotisations = null;
        public Cotisation[] Cotisations
        {
            get
            {
                // Flattens every base's cotisations in collection order. ClearCotisations resets
                // it whenever a base or cotisation is added.
                if (_cotisations == null)
                {
                    List<Cotisation> cotisations = new List<Cotisation>();
                    foreach (var baseAssujettie in BaseAssujetties)
                        cotisations.AddRange(baseAssujettie.Cotisations);
                    _cotisations = cotisations.ToArray();
                }
                return _cotisations;
            }
        }

        /// <summary>
        /// Per-code cache for GetCotisations, keyed by the code exactly as passed.
        /// </summary>
        Dictionary<string, Cotisation[]> _codeCotisations = null;

        #endregion

        public Bulletin(Salarie salarie, XSchema.XBulletin bulletin)
            : base(salarie, bulletin)
        { }

        public Cotisation[] GetCotisations(string code)
        {
            if (_codeCotisations == null)
                _codeCotisations = new Dictionary<string, Cotisation[]>();

            // The dictionary key is case-sensitive while the lookup inside each base ignores case,
            // so "ab" and "AB" are cached as two entries holding the same cotisations.
            if (!_codeCotisations.ContainsKey(code))
            {
                List<Cotisation> cotisations = new List<Cotisation>();
                foreach (var baseAssujettie in BaseAssujetties)
                    cotisations.AddRange(baseAssujettie.GetCotisations(code));
                _codeCotisations.Add(code, cotisations.ToArray());
            }
            return _codeCotisations[code];
        }

        internal void ClearCotisations()
        {
            _cotisations = null;
            _codeCotisations = null;
        }

        public bool HasCotisation(string code, bool bNotZero = false)
        {
            // True as soon as any base reports a matching cotisation; bNotZero is passed through
            // unchanged.
            return BaseAssujetties.Where(baseAssujettie => baseAssujettie.HasCotisation(code, bNotZero)).Any();
        }

        public bool HasCotisation(string code, Func<Cotisation, bool> criteria)
        {
            return BaseAssujetties.Where(baseAssujettie => baseAssujettie.HasCotisation(code, criteria)).Any();
        }

        #region Remunerations

        internal void CopyDefaultRemunerationsFrom(RemunerationCollection remunerations, bool forceZero)
        {
            // Only these four types are copied, in this order, each time taking the first
            // remuneration of that type; a type missing from the source is skipped.
            foreach (var code in new string[] { "001", "002", "003", "010" })
            {
                if (remunerations.TryGetValue(code, out var remuneration))
                {
                    AddRemunerationClone(remuneration, forceZero);
                }
            }
        }

        public void AddDefaultRemunerations(string numeroContrat, DateTime? from, DateTime? to, bool declMensuelle)
        {
            AddNewRemuneration(numeroContrat, from, to, "001");
            AddNewRemuneration(numeroContrat, from, to, "002");
            // Types 001 and 002 are always added, while 003 and 010 are added only for a monthly
            // declaration. Every one starts at zero.
            if (declMensuelle)
            {
                AddNewRemuneration(numeroContrat, from, to, "003");
                AddNewRemuneration(numeroContrat, from, to, "010");
            }
        }

        internal Remuneration AddNewRemuneration(string numeroContrat, DateTime? from, DateTime? to, string type)
        {
            // The remuneration cache is cleared so the next read includes the new XML, which goes
            // into the first month; First throws when no month is held.
            _remunerations = null;
            var remuneration = _dsnMonthxmls.First().AddRemuneration();
            remuneration.Type = type;
            remuneration.DebutPeriode = from;
            remuneration.FinPeriode = to;
            remuneration.NumeroContrat = numeroContrat;
            remuneration.Montant = 0.0m;
            return new Remuneration(this, remuneration);
        }

        internal Remuneration AddRemunerationClone(Remuneration remuneration, bool forceZero)
        {
            _remunerations = null;
            var xremuneration = _dsnMonthxmls.First().AddRemuneration();
            xremuneration.Type = remuneration.Type;
            xremuneration.DebutPeriode = remuneration.DebutPeriode;
            xremuneration.FinPeriode = remuneration.FinPeriode;
            xremuneration.NumeroContrat = remuneration.NumeroContrat;
            // With forceZero the clone keeps its type, period and contract number but gets an
            // amount of 0.
            xremuneration.Montant = forceZero ? 0.0m : remuneration.Montant;
            return new Remuneration(this, xremuneration);
        }

        #endregion

        #region BaseAssujetties

        internal void ForceTargetContratsInBaseAssujetties()
        {
            BaseAssujetties.ForceTargetContrats();
        }

        internal void RemoveUselessContratsInBasesAssujetties()
        {
            // Contract numbers are cleared only when the employee is not multi-contract.
            if (!Salarie.IsMultiContrat)
                BaseAssujetties.RemoveNumerosContrats();
        }

        public BaseAssujettie AddCompatibleBaseAssujettie(BaseAssujettie sourceBase, decimal montant = 0.0m)
        {
            // Both caches are cleared because Bulletin.Cotisations is built from the bases. The
            // returned wrapper is a new object, and the next read of BaseAssujetties builds its
            // own instance for the same XML.
            _baseAssujetties = null;
            ClearCotisations();
            var BaseAssujettie = _dsnMonthxmls.First().AddBaseAssujettie();
            BaseAssujettie.Code = sourceBase.Code;
            BaseAssujettie.DebutRattachement = sourceBase.DebutRattachement;
            BaseAssujettie.FinRattachement = sourceBase.FinRattachement;
            BaseAssujettie.Montant = montant;
            BaseAssujettie.Contrat = sourceBase.TargetContrat;
            return new BaseAssujettie(this, BaseAssujettie);
        }

        public BaseAssujettie AddBaseAssujettie(string targetContrat, string code, DateTime? begin, DateTime? end, decimal montant = 0.0m)
        {
            // Same steps as AddCompatibleBaseAssujettie, but from raw values, with targetContrat
            // written into Contrat.
            _baseAssujetties = null;
            ClearCotisations();
            var BaseAssujettie = _dsnMonthxmls.First().AddBaseAssujettie();
            BaseAssujettie.Code = code;
            BaseAssujettie.DebutRattachement = begin;
            BaseAssujettie.FinRattachement = end;
            BaseAssujettie.Montant = montant;
            BaseAssujettie.Contrat = targetContrat;
            return new BaseAssujettie(this, BaseAssujettie);
        }

        public BaseAssujettie FindMatchingBaseAssujettie(BaseAssujettie sourceBase)
        {
            return BaseAssujetties.FindMatching(sourceBase);
        }

        public BaseAssujettie FindMatchingBaseAssujettie(BaseAssujettie sourceBase, decimal montant)
        {
            return BaseAssujetties.FindMatching(sourceBase, montant);
        }

        public BaseAssujettie FindMatchingBaseAssujettie(string contrat, string code, DateTime? begin, DateTime? end)
        {
            return BaseAssujetties.FindMatching(contrat, code, begin, end);
        }

        #endregion

        public override bool IsMatching(XSchema.XBulletin other)
        {
            // Identity key used when merging months: payment date and slip number, compared with
            // lifted equality so two nulls match.
            return Versement == other.Versement && Numero == other.Numero;
        }

        public bool Equals(Bulletin other)
        {
            // Equality checks only the parent and the payment date, not Numero.
            return Parent.Equals(other.Parent) && Versement.Equals(other.Versement);
        }

        public override string ToString()
        {
            return $"{Parent}: {Description}";
        }
    }
}
