/*
 * Declares the status values and the contract for a control tool handler. The contract covers
 * reading installation, architecture, version and update state, running the tool on a text file to
 * produce a report file, analyzing that report into errors keyed by rubric, and downloading or
 * updating the tool.
 */
using Architecture = Tools.Platform.Architecture;
using N4DS.Norme;
using Rubrique = N4DS.Database.Rubrique;
using SousGroupe = N4DS.Database.SousGroupe;
using System.Collections.Generic;
using N4DS.Database;
using N4DS.Database.Errors;
using System;

namespace N4DS.ControlTool
{
    public enum InstallationStatus
    {
        NotSet,
        NotFound,
        Defective,
        Installed
    }
    public enum UpToDateStatus
    {
        NotKnown,
        No,
        Yes
    }
    public interface IControlToolHandler
    {
        ControlToolDescription Description { get; }
        bool NeedJava { get; }
        bool DistinctVersionByArchitecture { get; }
        InstallationStatus Installation { get; }
        Architecture InstalledArchitecture { get; }
        string Version { get; }
        bool NeedWritableInstallationDir { get; }
        bool HasBadWritableDir { get; }
        UpToDateStatus NeedUpdate { get; }
        bool CanAutoUpdate { get; }
        bool HasDownloadableUpdate { get; }
        void ResetPropertiesCaches();
                
        string GetDefaultBilanPath(string txtfile);
        bool Run(string txtfile, string filebilan, string nature, string type);
        bool Run(string txtfile, string filebilan, string nature, string type, EventHandler exited);
        /// <summary>
        /// lineToRub maps each line number of the checked file to the rubric written on it. In the
        /// FPOC handler the result is null when the report yields no anomaly list.
        /// </summary>
        ControlToolsErrors Analyze(string filebilan, Dictionary<int, Rubrique> lineToRub);

        void Download();
        void Update();
    }
}
