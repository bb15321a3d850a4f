using System;
using System.Threading;
using System.Xml.Serialization;
using Tools;

namespace N4DS.Database.Find
{
    /// <summary>
    /// Moteur de recherche de texte des rubriques dans une base de données.
    /// </summary>
    public sealed class FindEngine
    {

        private Fichier _db;
        private Position _from;
        private string _text;

        /// <summary>
        /// Délégué appelé à la fin de la recherche suivante.
        /// </summary>
        [XmlIgnore]
        public FindEndAction OnFindEnd;

        private bool _inEntireFile = true;


        /// <summary>
        /// Constructor
        /// </summary>
        public FindEngine()
        {
        }

        /// <summary>
        /// Construit un objet pour rechercher un texte dans la base de données à partir d'une position de départ
        /// </summary>
        /// <param name="db">DB dans laquelle faire la recherche</param>
        /// <param name="from">Position à partir de laquelle commencer</param>
        /// <param name="text">Texte du champs à rechercher</param>
        public FindEngine(Fichier db, Position from, string text)
        {
            _db = db;
            _from = from;
            _text = text;
        }


        private void NotifyFindEnd(Position result, IProgression progress)
        {
            if (OnFindEnd != null)
            {
                OnFindEnd(this, result, progress);
            }
        }

        /// <summary>
        /// Fichier dans lequel effectuer la recherche
        /// </summary>
        public Fichier Fichier
        {
            get { return _db; }
            set { _db = value; }
        }

        /// <summary>
        /// Position à partir de laquelle effectuer la recherche
        /// </summary>
        public Position From
        {
            get { return _from; }
            set { _from = value; }
        }

        /// <summary>
        /// Texte à chercher
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }


        /// <summary>
        /// Indicate if the search shoud be done entirely through the DB or not
        /// </summary>
        public bool InEntireFile
        {
            get { return _inEntireFile; }
            set { _inEntireFile = value; }
        }

        /// <summary>
        /// Retourne la position à l'occurence trouvée suivante, null si fin du document atteinte
        /// </summary>
        public Position Next()
        {
            return Next(null);
        }

        /// <summary>
        /// Lance la recherche de manière asynchrone, envoi l'évenement NotifyFindEnd à la fin.
        /// </summary>
        public void StartNext(IProgression progress)
        {
            Thread thread = new Thread(ThreadNext);
            thread.Name = "N4DS Find";
            thread.IsBackground = true;
            thread.Start(progress);
        }


        /// <summary>
        /// Point d'entrée du thread de recherche
        /// </summary>
        /// <param name="objParams">paramètres, doit être de type IProgression</param>
        private void ThreadNext(object objParams)
        {
            IProgression progress = (IProgression)objParams;
            Position pos = Next(progress);

            NotifyFindEnd(pos, progress);
        }

        /// <summary>
        /// Retourne la position à l'occurence trouvée suivante, null si fin du document atteinte
        /// </summary>
        private Position Next(IProgression progress)
        {

            FindContext context = new FindContext();

            /// On parcourt les éléments à la racine du fichier un par un jusqu'à
            /// trouver une rubrique où un sous groupe correspond à la recherche
            if (this.Fichier.SousGroupes != null) {
                foreach (SousGroupe groupe in this.Fichier.SousGroupes) {
                    Position pos = Next(context, groupe);
                    if (pos != null) {
                        return pos;
                    }
                }
            }

            /// Vérifie le contexte en cas de recherche circulaire (dans tout le fichier seulement)
            return InEntireFile ? context.FirstFound : null;
        }


        /// <summary>
        /// Retourne la position à l'occurence trouvée suivante, null si fin du document atteinte
        /// </summary>
        private Position Next(FindContext context, SousGroupe grp)
        {
            Position current = new Position(grp);

            /// Recherche des texts dans le nom de l'élément
            if (grp.HasText(this.Text))
            {
                /// Si tout le contexte a été parcourus on défini la position comme étant trouvée
                if (context.StartCrossed)
                {
                    return current;
                }

                /// Sinon on récupère la première position trouvée
                else if (context.FirstFound == null)
                {
                    context.FirstFound = current.Clone();
                }
            }

            /// Vérifie si la position de départ de la recherche a été traversée, pour pouvoir détecter la fin de la recherche
            if (current.Equals(this.From))
            {
                context.StartCrossed = true;
            }

            /// Recherche des texts dans les rubriques yc les rubriques dans les sous-éléments

            foreach (Rubrique rub in grp.SafeRubriques)
            {
                Position pos = Next(context, rub);
                if (pos != null)
                {
                    return pos;
                }
            }

            foreach (SousGroupe g in grp.SafeSousGroupes)
            {
                Position pos = Next(context, g);
                if (pos != null) {
                    return pos;
                }
            }

            /// Indique la fin de la fonction récursive d'exploration du document
            return null;
        }


        /// <summary>
        /// Retourne la position à l'occurence trouvée suivante, null si fin du document atteinte
        /// </summary>
        private Position Next(FindContext context, Rubrique rub) {
            Position current = new Position(rub);

            /// Recherche dans la valeur de la rubrique
            if (rub.HasText(this.Text))
            {
                /// Si tout le contexte a été parcourus on défini la position comme étant trouvée
                if (context.StartCrossed) {
                    return current;
                } else if (context.FirstFound == null) {
                    context.FirstFound = current.Clone();
                }
            }

            /// Vérifie si la position de départ de la recherche a été traversée, pour pouvoir détecter la fin de la recherche
            if (current.Equals(this.From)) {
                context.StartCrossed = true;
            }

            /// Indique la fin de la fonction récursive d'exploration du document
            return null;
        }




        /// <summary>
        /// Définition des informations de contexte lors d'une recherche circulaire
        /// </summary>
        internal sealed class FindContext
        {
            public Position FirstFound;
            public bool StartCrossed;
        }

        /// <summary>
        /// Délégué appelé à la fin d'une recherche
        /// </summary>
        public delegate void FindEndAction(FindEngine engine, Position result, IProgression progress);
    }
}
