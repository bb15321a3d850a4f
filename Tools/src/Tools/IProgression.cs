namespace Tools
{
    /// <summary>
    /// Permet à un service de régir les indicateurs de progression visuels sans avoir aucune
    /// les connaissances de ses méthodes. 
    /// </summary>
    public interface IProgression
    {
        /// <summary>
        /// Obtient ou définit la valeur existante de l'indicateur de progression.
        /// </summary>
        /// <value>La valeur existante de l'indicateur de progression.</value>
        
        int CurrentValue { get; set; }
        /// <summary>
        /// Obtient ou définit le message d'état de l'indicateur de progression.
        /// </summary>
        /// <value>Le message d'état s'affiche dans la barre d'état l'indicateur de progression.</value>
        string StatusMessage { get; set; }
        /// <summary>
        /// Obtient ou définit la valeur maximale de l'indicateur de progression.
        /// </summary>
        /// <value>La valeur maximale de l'indicateur de progression.</value>
        int MaxValue { get; set; }

        /// <summary>
        /// Réinitialise l'indicateur de progression.
        /// </summary>
        void Reset ();
        /// <summary>
        /// Actualise la barre de progression avec les informations de message et de valeur spécifiées.
        /// </summary>
        /// <param name="message">Le message à afficher dans la barre de progression.</param>
        /// <param name="value">Définissez cette valeur pour mettre à jour la valeur existante de la barre de progression.</param>
        void RefreshProgression (string message, int value);
    }
}
