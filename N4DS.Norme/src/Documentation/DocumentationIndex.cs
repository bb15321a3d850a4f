/*
 * Indexes the lines of a documentation CSV by code and uses them to reach two documents. One is a
 * PDF named in the CSV title and stored beside the CSV; the other is a fill guide whose per-code
 * addresses are relative to a base address from the title. Lookups give 0 or null when a code has
 * nothing. The shorter Show overloads pass an empty code and a zero window handle down to the full
 * ones, which start a viewer process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace N4DS.Norme.Documentation
{
    public class DocumentationIndex
    {
        DocumentationCSV _csv = null;
        Dictionary<string, DocumentationCSV.Line> _index = new Dictionary<string, DocumentationCSV.Line>();

        #region Public constructors

        public DocumentationIndex(string csvPath) {
            _csv = new DocumentationCSV(csvPath);
            // Add throws on a repeated or null code, so each code must appear once in the CSV.
            foreach (DocumentationCSV.Line l in _csv.Lines)
                _index.Add(l.Code, l);
        }

        #endregion

        #region Public properties

        public string Cahier { get { return Path.Combine(Path.GetDirectoryName(_csv.Path), _csv.Title.Cahier); } }
        public Uri FillGuide { get { return String.IsNullOrEmpty(_csv.Title?.FillGuide) ? null : new Uri(_csv.Title.FillGuide); } }

        #endregion

        #region Public functions

        public int CahierPage(string code) {
            DocumentationCSV.Line l;
            // Unknown codes and empty page cells give 0; a non-numeric cell makes int.Parse throw.
            if (_index.TryGetValue(code, out l) && !String.IsNullOrEmpty(l.Cahier))
                return int.Parse(l.Cahier);
            else
                return 0;
        }

        public Uri FillGuideUri(string code) {
            DocumentationCSV.Line l;
            if (FillGuide != null && _index.TryGetValue(code, out l) && !String.IsNullOrEmpty(l.FillGuide))
                return new Uri(FillGuide, l.FillGuide);
            else
                return null;
        }

        public bool HasCahier(string code) { return (CahierPage(code) != 0); }
        /// <summary>
        /// True as soon as any line was indexed, whether or not the PDF exists.
        /// </summary>
        public bool HasCahier() { return _index.Count > 0; }
        public bool HasFillGuide(string code) { return (FillGuideUri(code) != null); }
        public void ShowCahier() { ShowCahier(String.Empty); }
        public void ShowFillGuide() { ShowFillGuide(String.Empty); }
        public void ShowCahier(string code) { ShowCahier(code, IntPtr.Zero); }
        public void ShowFillGuide(string code) { ShowFillGuide(code, IntPtr.Zero); }

        public void ShowCahier(string code, IntPtr parent) {
            if (String.IsNullOrEmpty(Cahier))
                return;

            int page;
            if (String.IsNullOrEmpty(code)) {
                // An empty code opens the PDF at its first page.
                page = 1;
            }
            else {
                page = CahierPage(code);
            }
            if (page == 0)
                return;

            // Recherche du programme associé à cahier
            string fileName;
            ulong result = Tools.Win32Imports.FindExecutable(Cahier, null, out fileName);
            // fileName contient le programme associé au .pdf
            if (result < 32)
                return;
            // Only Acrobat Reader is launched; with any other associated viewer nothing is opened.
            if (!Path.GetFileName(fileName).Equals("acrord32.exe", StringComparison.InvariantCultureIgnoreCase))
                return;

            // Le programme associé au PDF est Acrobat Reader, appel de la page spécifique avec le command line
            Process p = new Process();
            p.StartInfo.FileName = fileName;
            // Page 5 gives /A "page=5=OpenActions" followed by the quoted PDF path.
            p.StartInfo.Arguments = "/A \"page=" + page.ToString() + "=OpenActions\" \"" + Cahier + '"';
            p.StartInfo.UseShellExecute = true;

            // IntPtr.Zero, which the shorter overloads pass, leaves the error dialog without an
            // owner window.
            p.StartInfo.ErrorDialogParentHandle = parent;
            p.Start();
        }

        public void ShowFillGuide(string code, IntPtr parent) {
            if (FillGuide == null)
                return;

            Uri uri;
            if (String.IsNullOrEmpty(code)) {
                // An empty code opens the base guide itself.
                uri = FillGuide;
            }
            else {
                uri = FillGuideUri(code);
            }
            if (uri == null)
                return;

            Process p = new Process();
            p.StartInfo.FileName = uri.AbsoluteUri;
            p.StartInfo.UseShellExecute = true;
            // Mono's shell execute gives up before it reaches xdg-open, so there xdg-open is named.
            if (Type.GetType("Mono.Runtime") != null) {
                p.StartInfo.FileName = "xdg-open";
                p.StartInfo.Arguments = "\"" + uri.AbsoluteUri + "\"";
            }

            p.StartInfo.ErrorDialogParentHandle = parent;
            p.Start();
        }
        #endregion
    }
}
