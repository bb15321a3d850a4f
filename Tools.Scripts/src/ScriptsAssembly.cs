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
                        script.ClassName = type.Name;
                        if (!scripts.ContainsKey(script.ID))
                            scripts.Add(script.ID, type);
                        else
                            throw new InvalidOperationException();
                    }
                }
            }
        }
        public Processor GetProcessor(string guid, IObject target)
        {
            if (!scripts.ContainsKey(guid))
                return null;
            Processor processor = (Processor)Activator.CreateInstance(scripts[guid]);
            processor.File = target;
            return processor;
        }
        public IEnumerable<Processor> GetProcessors(IEnumerable<string> guids, IObject target)
        {
            if (guids == null)
                return null;
            List<Processor> processors = new List<Processor>();
            Processor processor;
            foreach (string guid in guids)
            {
                processor = GetProcessor(guid, target);
                if (processor != null)
                    processors.Add(processor);
            }
            return processors;
        }

    }
}
