/*
 * Loads a compiled script assembly and indexes each class deriving from Processor under the script
 * ID decoded from its class name; GetProcessor and GetProcessors then create instances by ID and
 * attach the record they work on. When the file is not found the index stays empty and every
 * lookup returns null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;


namespace Tools.Scripts
{
    // DLLs automation
    public class ScriptsAssembly
    {

        Dictionary<string, Type> scripts = new Dictionary<string, Type>();
        public ScriptsAssembly(string assemblyFilePath)
        {
            Assembly scriptAssembly;
            try
            {
                scriptAssembly = Assembly.LoadFrom(assemblyFilePath);
            }
            catch (System.IO.FileNotFoundException)
            {
                return;
            }
            if (scriptAssembly != null)
            {
                Type[] types=scriptAssembly.GetTypes();
                Script script;
                foreach (Type type in types)
                {
                    if (type.IsSubclassOf(typeof(Processor)))
                    {
                        script = new Script();
                        // The ClassName setter decodes the type name into script.ID, so a class
                        // named "A_46B" is registered as "A.B".
                        script.ClassName = type.Name;
                        // Two classes decoding to the same ID abort loading with
                        // InvalidOperationException.
                        if (!scripts.ContainsKey(script.ID))
                            scripts.Add(script.ID, type);
                        else
                            throw new InvalidOperationException();
                    }
                }
            }
        }
        public Processor GetProcessor(string scriptID, IObject target)
        {
            if (!scripts.ContainsKey(scriptID))
                return null;
            // Creates the instance through the type's parameterless constructor, then attaches the
            // target through File.
            Processor processor = (Processor)Activator.CreateInstance(scripts[scriptID]);
            processor.File = target;
            return processor;
        }
        public IEnumerable<Processor> GetProcessors(IEnumerable<string> scriptIDs, IObject target)
        {
            if (scriptIDs == null)
                return null;
            List<Processor> processors = new List<Processor>();
            Processor processor;
            foreach (string scriptID in scriptIDs)
            {
                processor = GetProcessor(scriptID, target);
                if (processor != null)
                    processors.Add(processor);
            }
            return processors;
        }

    }
}
