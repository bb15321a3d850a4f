/*
 * Holds one script's ID, source text and the file and line it came from, and converts the ID to
 * and from a class name made only of letters, digits and underscores. The generator names compiled
 * classes with ClassName, and ScriptsAssembly sets ClassName from a type name to recover the ID,
 * so the two directions must stay inverses.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Tools.Scripts
{
    public class Script
    {
        private string scriptID;
        private string scriptContent;
        private string scriptSourceFile;
        private int scriptSourceLine = 1;

        public string ID
        {
            get { return scriptID; }
            set { scriptID = value; }
        }
        public string Content
        {
            get { return scriptContent; }
            set { scriptContent = value; }
        }
        public string SourceFile
        {
            get { return scriptSourceFile; }
            set { scriptSourceFile = value; }
        }
        public int SourceLine
        {
            get { return scriptSourceLine; }
            set { scriptSourceLine = value; }
        }

        /// <summary>
        /// Encodes ID: '_' becomes "__", letters and digits stay, and any other character becomes
        /// '_' plus its decimal code, so "A.B" gives "A_46B".
        /// </summary>
        public string ClassName
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (char c in ID)
                {
                    if (c == '_')
                        sb.Append("__");
                    else if (Char.IsLetterOrDigit(c))
                        sb.Append(c);
                    else
                        sb.AppendFormat("_{0}", (int)c);

                }
                return sb.ToString();
            }
            set
            {
                // Decodes that form: "__" yields '_', '_' followed by a run of digits yields the
                // character with that code, and a lone '_' at the very end is kept.
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < value.Length; i++)
                {
                    char c = value[i];
                    if (c == '_')
                    {
                        if (i < value.Length - 1)
                        {
                            c = value[++i];
                            if (c == '_')
                                sb.Append('_');
                            else
                            {
                                StringBuilder sbTemp = new StringBuilder();
                                while (i < value.Length && Char.IsDigit(value[i]))
                                    sbTemp.Append(value[i++]);
                                // Steps back onto the first non-digit, which the for loop's
                                // increment would otherwise skip.
                                i--;
                                sb.Append((char)int.Parse(sbTemp.ToString()));
                            }
                        }
                        else
                            sb.Append('_');
                    }
                    else
                        sb.Append(c);
                }
                this.ID = sb.ToString();
            }
        }

        public static IEnumerable<string> IDList(IEnumerable<Script> scripts)
        {
            List<string> ids = new List<string>();
            foreach(Script script in scripts)
	        {
                ids.Add(script.ID);
	        }
            return ids;
        }
    }
}
