/*
 * Runs one control tool over a declaration on a background thread and reports the outcome through
 * callbacks. Alloc creates a session only for a file that has sub-groups, checked under the file's
 * reader lock. BackgroundRun starts Run on a new thread. Run creates the handler, runs it to
 * produce a report, analyses the report, deletes it and raises OnControlToolEnd. Callbacks and
 * progress updates run on the worker thread.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

using Tools;

using N4DS.Database;
using N4DS.Database.Errors;
using N4DS.ControlTool.Properties;
using N4DS.Norme;
using N4DS.Norme.File;

namespace N4DS.ControlTool
{
    public class ControlToolSession
    {

        private Fichier _file;
        private NormeFile _norme;
        private IProgression _Progress;

        private int _licence;
        private string _webKey;
        private int _salesRange;
        private System.Guid _folderGuid;

        private string _appVersion;

        #region ControlToolEnd
        public delegate void ControlToolEnd(ControlToolSession handler, Fichier db, bool cancel, ControlToolsErrors errors);
        public delegate void ControlToolSaveEnd(ControlToolSession handler, Fichier db, bool error);
        private ControlToolEnd _onControlToolEnd;
        private ControlToolSaveEnd _onControlToolSaveEnd;
        protected ControlToolSession(Fichier file, NormeFile norme, string appVersion, int licence, string webKey, int salesRange, System.Guid folderGuid)
        {
            _file = file;
            _norme = norme;
            _licence = licence;
            _webKey = webKey;
            _salesRange = salesRange;
            _folderGuid = folderGuid;
            _appVersion = appVersion;
        }

        /// <summary>
        /// Returns null when the file has no sub-groups, so callers must check the result before
        /// starting a run.
        /// </summary>
        public static ControlToolSession Alloc(Fichier fichier, NormeFile norme, string appVersion, int licence, string webKey, int salesRange, System.Guid folderGuid, int niveau)
        {
            using (fichier.OptimizedLock.AcquireReaderLock())
            {
                if (fichier.SousGroupes != null)
                {
                    return new ControlToolSession(fichier, norme, appVersion, licence, webKey, salesRange, folderGuid);
                }
                else return null;
            }
        }

        /// <summary>
        /// Set from the tool description when BackgroundRun is called.
        /// </summary>
        public int Niveau { get; private set; }

        public Fichier Fichier
        {
            get
            {
                return _file;
            }
            set
            {
                _file = value;
            }
        }

        public NormeFile Norme
        {
            get
            {
                return _norme;
            }
            set
            {
                _norme = value;
            }
        }

        public IProgression Progress
        {
            get
            {
                return _Progress;
            }
            set
            {
                _Progress = value;
            }
        }

        public ControlToolEnd OnControlToolEnd
        {
            set
            {
                _onControlToolEnd = value;
            }
            get
            {
                return _onControlToolEnd;
            }
        }

        public ControlToolSaveEnd OnControlToolSaveEnd
        {
            set
            {
                _onControlToolSaveEnd = value;
            }
            get
            {
                return _onControlToolSaveEnd;
            }
        }

        /// <summary>
        /// Does nothing when no callback is set. Otherwise the callback runs on the calling thread,
        /// which is the worker thread when called from Run.
        /// </summary>
        protected void NotifyControlToolEnd(Fichier db, bool cancel, ControlToolsErrors errors)
        {
            if (this.OnControlToolEnd != null)
            {
                OnControlToolEnd(this, db, cancel, errors);
            }
        }

        protected void NotifyControlToolSaveEnd(Fichier db, bool error)
        {
            if (OnControlToolSaveEnd != null) this.OnControlToolSaveEnd(this, db, error);
        }

        /// <summary>
        /// Int32.MaxValue means full: with a maximum of 100 it is shown as 100. Does nothing when
        /// Progress is null.
        /// </summary>
        protected void RefreshProgression(String message, int value)
        {
            if (Progress != null)
            {
                if (value == Int32.MaxValue)
                    value = Progress.MaxValue;
                Progress.RefreshProgression(message, value);
            }
        }
        #endregion

        #region Background
        /// <summary>
        /// Niveau is set before the thread starts, so it is already valid when the callbacks run.
        /// The thread is a background thread, so it does not keep the process alive on exit.
        /// </summary>
        public Thread BackgroundRun(ControlToolInfoStorage controlToolStorage)
        {
            Niveau = controlToolStorage.Description.Niveau;

            Thread thread = new Thread(new ParameterizedThreadStart(Run));
            thread.Name = "N4DS Control Tool";
            thread.IsBackground = true;
            thread.Start(controlToolStorage);

            return thread;
        }

        /// <summary>
        /// The argument must be a ControlToolInfoStorage. On each path, OnControlToolEnd is raised
        /// exactly once: with cancel true and no errors when the run fails or leaves no report, and
        /// otherwise with the analysis result, which may be null.
        /// </summary>
        public void Run(Object controlToolInfo)
        {
            RefreshProgression(Resources.PrepareControlTool, 0);

            // A new handler is built from the description and the session's licence data. The
            // report folder comes from the handler already held in the storage.
            IControlToolHandler handler = ControlToolHandler.Alloc(
                ((ControlToolInfoStorage)controlToolInfo).Description,
                _appVersion,
                this.Norme.Norme,
                _licence, _webKey, _salesRange, _folderGuid,
                (((ControlToolInfoStorage)controlToolInfo).Tool as ControlToolHandler).FolderFPOCPath);

            String pathBilan = handler.GetDefaultBilanPath((controlToolInfo as ControlToolInfoStorage).Sourcepath);
            RefreshProgression(Resources.WaitingControlTool, 0);
            // A failed run deletes any partial report before signalling cancellation.
            if (!handler.Run((controlToolInfo as ControlToolInfoStorage).Sourcepath, pathBilan, Fichier.CommonMessage, Fichier.CommonType))
            {
                File.Delete(pathBilan);
                NotifyControlToolEnd(this.Fichier, true, null);
                return;
            }
            RefreshProgression(Resources.AnalyzingControlTool, 0);
            if (!File.Exists(pathBilan))
            {
                NotifyControlToolEnd(this.Fichier, true, null);
                return;
            }
            // The report is deleted right after analysis, so only the returned errors remain.
            ControlToolsErrors bilan = handler.Analyze(pathBilan, ((ControlToolInfoStorage)controlToolInfo).LineToRub);
            File.Delete(pathBilan);

            NotifyControlToolEnd(this.Fichier, false, bilan);
        }
        #endregion


    }
}
