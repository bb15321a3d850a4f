namespace N4DS.ControlTool {
    using N4DS.Database;
    using N4DS.Norme;
    using Rubrique = N4DS.Database.Rubrique;
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Class encapsulating each control tools description containing a description file plus a java file
    /// </summary>
    public class ControlToolInfoStorage {
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public ControlToolDescription Description { get; set; }
        /// <summary>
        /// Gets or sets the tool.
        /// </summary>
        /// <value>
        /// The tool.
        /// </value>
        public IControlToolHandler Tool { get; set; }
        /// <summary>
        /// Gets or sets the sourcepath.
        /// </summary>
        /// <value>
        /// The sourcepath.
        /// </value>
        public String Sourcepath { get; set; }

        public Dictionary<int, Rubrique> LineToRub { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Initializes a new empty instance of the <see cref="ControlToolInfoStorage" /> class.
        /// </summary>
        public ControlToolInfoStorage() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlToolInfoStorage" /> class.
        /// </summary>
        /// <param name="_description">The _description.</param>
        /// <param name="_tool">The _tool.</param>
        /// <param name="_sourcepath">The _sourcepath.</param>
        public ControlToolInfoStorage(ControlToolDescription _description, IControlToolHandler _tool, String _sourcepath) {
            Description = _description;
            Tool = _tool;
            Sourcepath = _sourcepath;

            string folderPathFpoc = (Tool as ControlToolHandler).FolderFPOCPath;
            if (!string.IsNullOrEmpty(folderPathFpoc))
            {
                //add specific fpoc control, will not need to enable/disable buttons if the norm does not make FPOC contol.
                if (Description.NeedFPOC)
                {
                    try
                    {
                        var fpoc = new DirectoryInfo(folderPathFpoc);
                        if (fpoc.GetFiles().Length == 0)
                        {
                            IsEnabled = false;
                        }
                        else
                        {
                            IsEnabled = true;
                        }
                    }
                    catch
                    {
                        IsEnabled = false;
                    }
                }//does not need, but the path is set in the norm
                else
                {
                    IsEnabled = true;
                }
            }
            else if (string.IsNullOrEmpty(folderPathFpoc) && Description.NeedFPOC) {
                IsEnabled = false;
            }
            else {
                IsEnabled = true;
            }
        }
         
    }
}
