/*
 * Turns a list of scripts into a VB assembly on disk: each script with content becomes a public
 * Processor subclass in the ScriptProcessing namespace, whose OnApply body is the script text
 * after ParseScript rewrites its $s, $i, $d and $n shortcuts into Get calls. GenerateAssembly
 * compiles into AssembliesDirectory under the given name, writes any compile errors to a text file
 * and opens it, and loads the DLL only when no errors were reported.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.IO;
using System.Reflection;
using System.CodeDom.Compiler;
using System.Xml;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace Tools.Scripts
{
    public class ScriptsAssemblyGenerator
    {
        /// <summary>
        /// Folder under the machine-wide application data directory whose name joins the app
        /// domain's friendly name and this assembly's version, so each build of the host keeps its
        /// own compiled scripts; it is created on first use.
        /// </summary>
        public static string AssembliesDirectory 
        {
            get
            {
                Assembly entryAssembly = Assembly.GetExecutingAssembly();
                string dossierScripts = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PRIVIVAN", "Paye", AppDomain.CurrentDomain.FriendlyName + entryAssembly.GetName().Version, "N4DS");

                if (!Directory.Exists(dossierScripts))
                    Directory.CreateDirectory(dossierScripts);
                return dossierScripts;
            }
        }
        /// <summary>
        /// For a name such as "Rules" this gives Rules.dll inside AssembliesDirectory.
        /// </summary>
        public static string GetAssemblyPathName(string name)
        {
            return Path.Combine(AssembliesDirectory, name) + ".dll";
        }

        /// <summary>
        /// Returns the loaded assembly, or null when compilation reported errors; warnings are
        /// filtered out earlier and never block loading.
        /// </summary>
        public static Assembly GenerateAssembly(List<Script> listScripts, string name)
        {
            List<string> errors = CreateAssembly(listScripts, name);
            if (errors != null && errors.Count > 0)
            {
                // The error file is overwritten by every failing build, one compiler message per
                // line.
                string fileName = Path.Combine(AssembliesDirectory, "errorsScript.txt");
                using (System.IO.StreamWriter sw = new StreamWriter(fileName))
                {
                    foreach (string s in errors)
                    {
                        sw.WriteLine(s);
                    }
                }
                // Mono's shell execute gives up before it reaches xdg-open, so there xdg-open is named.
                if (Type.GetType("Mono.Runtime") == null)
                    Process.Start(fileName);
                else
                    Process.Start("xdg-open", "\"" + fileName + "\"");
            }

            if (errors == null || errors.Count == 0)
                return Assembly.LoadFrom(GetAssemblyPathName(name));
            else
                return null;

        }
        /// <summary>
        /// Builds a CodeDOM unit with one class per script and compiles it to the DLL path for
        /// name, returning the non-warning compiler messages, an empty list on success.
        /// </summary>
        private static List<string> CreateAssembly(List<Script> listScripts, String name)
        {
            List<string> result = new List<string>();
            try
            {
                CodeCompileUnit ccu = new CodeCompileUnit();

                string FileAssembly = Assembly.GetExecutingAssembly().Location;
                // Referencing this assembly lets the generated classes derive from Processor and
                // use IObject and enDataType.
                ccu.ReferencedAssemblies.Add(FileAssembly);

                CodeNamespace scriptNamespace = new CodeNamespace("ScriptProcessing");
                ccu.Namespaces.Add(scriptNamespace);

                foreach (Script script in listScripts)
                {
                    // Scripts with null Content produce no class, so ScriptsAssembly will not find
                    // their IDs.
                    if (script.Content != null)
                    {
                        CodeTypeDeclaration proc = new CodeTypeDeclaration(script.ClassName);
                        proc.BaseTypes.Add(new CodeTypeReference(typeof(Processor)));
                        proc.Attributes = MemberAttributes.Public | MemberAttributes.Overloaded;
                        scriptNamespace.Types.Add(proc);

                        CodeConstructor constructor = new CodeConstructor();
                        constructor.Attributes = MemberAttributes.Public;
                        constructor.Parameters.Add(new CodeParameterDeclarationExpression(typeof(IObject), "fich"));
                        constructor.Parameters.Add(new CodeParameterDeclarationExpression(typeof(string), "script"));
                        constructor.BaseConstructorArgs.Add(new CodeVariableReferenceExpression("fich"));
                        constructor.BaseConstructorArgs.Add(new CodeVariableReferenceExpression("script"));

                        CodeMemberMethod matchMethod = new CodeMemberMethod();
                        matchMethod.Name = "OnApply";
                        matchMethod.ReturnType = new CodeTypeReference(typeof(System.String));
                        // Family plus Override makes this the protected override of Processor's
                        // abstract OnApply, which Apply calls and guards.
                        matchMethod.Attributes = MemberAttributes.Family | MemberAttributes.Override;

                        // The rewritten script is pasted in verbatim as the method body, so it
                        // must be valid VB statements that return a string.
                        CodeSnippetStatement expr = new CodeSnippetStatement(ParseScript(script.Content));
                        // Maps compiler error positions back to the script's own file and starting
                        // line.
                        expr.LinePragma = new CodeLinePragma(script.SourceFile, script.SourceLine);

                        matchMethod.Statements.Add(expr);

                        proc.Members.Add(matchMethod);
                    }
                }
                CompilerParameters cp = new CompilerParameters();
                cp.GenerateExecutable = false;
                // The output goes to disk with debug symbols, because GenerateAssembly loads it
                // back by path afterwards.
                cp.GenerateInMemory = false;
                cp.IncludeDebugInformation = true;
                cp.OutputAssembly = GetAssemblyPathName(name);



                // Scripts are compiled as VB, which is why ParseScript emits Me.Get rather than
                // this.Get.
                CodeDomProvider cpd = CodeDomProvider.CreateProvider("VB");
                CompilerResults cr = cpd.CompileAssemblyFromDom(cp, ccu);
                if (cr != null)
                {
                    if (cr.Errors.Count > 0)
                    {
                        for (int i = 0; i < cr.Errors.Count; i++)
                        {
                            // Warnings are dropped so they never make GenerateAssembly return
                            // null.
                            if (!cr.Errors[i].IsWarning)
                                result.Add(cr.Errors[i].ToString());
                        }

                    }
                }
            }
            catch (System.IO.IOException)
            {
                throw;
            }
            catch (System.InvalidOperationException)
            {
                throw;
            }
            catch (XmlException)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Rewrites each shortcut into a typed Get call: $s("A305") becomes Me.Get("A305",
        /// enDataType.String), and $i, $d and $n map the same way to Integer, Date and Decimal.
        /// Matching ignores case, and the quoted code must be at least one character with no double
        /// quote.
        /// </summary>
        private static string ParseScript(string src)
        {
            string s = src;

            Regex r;
            int groupsCount;

            //$s("A305")  ==> Oui
            r = new Regex(
                "\\$s\\(\"([^\"]+)\"\\)",
            RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
            // The loop runs once with n = 1, so the replacement uses $1, the captured code; for
            // $n("X1") > 0 the result is Me.Get("X1", enDataType.Decimal) > 0.
            groupsCount = 1;
            for (int n = 1; n <= groupsCount; n++) // ne pas changer la base du for (on teste #1 d'abord si il est present, puis les suivants)
                s = r.Replace(s, "Me.Get(\"$" + Convert.ToString(n) + "\", enDataType.String)");

            //$i("A305")  ==> Oui
            r = new Regex(
                "\\$i\\(\"([^\"]+)\"\\)",
            RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
            groupsCount = 1;
            for (int n = 1; n <= groupsCount; n++) // ne pas changer la base du for (on teste #1 d'abord si il est present, puis les suivants)
                s = r.Replace(s, "Me.Get(\"$" + Convert.ToString(n) + "\", enDataType.Integer)");

            //$d("A305")  ==> Oui
            r = new Regex(
                "\\$d\\(\"([^\"]+)\"\\)",
            RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
            groupsCount = 1;
            for (int n = 1; n <= groupsCount; n++) // ne pas changer la base du for (on teste #1 d'abord si il est present, puis les suivants)
                s = r.Replace(s, "Me.Get(\"$" + Convert.ToString(n) + "\", enDataType.Date)");

            //$n("A305")  ==> Oui
            r = new Regex(
                "\\$n\\(\"([^\"]+)\"\\)",
            RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
            groupsCount = 1;
            for (int n = 1; n <= groupsCount; n++) // ne pas changer la base du for (on teste #1 d'abord si il est present, puis les suivants)
                s = r.Replace(s, "Me.Get(\"$" + Convert.ToString(n) + "\", enDataType.Decimal)");

            // Get returns object, so script text compares or casts these values itself; empty or
            // unparsable headings give 0, "" or Nothing as Processor.Get decides per type.
            return s;
        }
    }
}
