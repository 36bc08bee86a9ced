// Stand-in for the JScript .NET runtime (Microsoft.JScript): the engine, its scopes and imports,
// written from the callers in this repository alone.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.JScript.Vsa
{
    public class VsaEngine
    {
        // Every engine references the runtime's core library, as a script engine does.
        internal readonly List<Assembly> assemblies = new List<Assembly> { typeof(object).Assembly };
        internal readonly List<string> imports = new List<string>();
        private readonly Stack<ScriptObject> scopes = new Stack<ScriptObject>();

        private VsaEngine()
        {
            scopes.Push(new GlobalScope(null, this));
        }

        public static GlobalScope CreateEngineAndGetGlobalScope(bool fast, string[] assemblyNames)
        {
            VsaEngine engine = new VsaEngine();
            foreach (string assemblyName in assemblyNames)
            {
                engine.assemblies.Add(Assembly.Load(assemblyName));
            }
            return (GlobalScope)engine.scopes.Peek();
        }

        public static VsaEngine CreateEngineWithType(RuntimeTypeHandle type)
        {
            VsaEngine engine = new VsaEngine();
            engine.assemblies.Add(Type.GetTypeFromHandle(type).Assembly);
            return engine;
        }

        public void PushScriptObject(ScriptObject obj)
        {
            scopes.Push(obj);
        }

        public ScriptObject PopScriptObject()
        {
            return scopes.Pop();
        }

        public ScriptObject ScriptObjectStackTop()
        {
            return scopes.Peek();
        }
    }
}

namespace Microsoft.JScript
{
    using Microsoft.JScript.Vsa;

    public abstract class ScriptObject
    {
        public VsaEngine engine;
    }

    public interface IActivationObject
    {
        object GetDefaultThisObject();
    }

    public interface INeedEngine
    {
        VsaEngine GetEngine();
        void SetEngine(VsaEngine engine);
    }

    public class GlobalScope : ScriptObject, IActivationObject
    {
        public GlobalScope(GlobalScope parent, VsaEngine engine)
        {
            this.engine = engine;
        }

        // Scripts run with the scope itself as their this.
        public object GetDefaultThisObject()
        {
            return this;
        }
    }

    public static class Import
    {
        public static void JScriptImport(string name, VsaEngine engine)
        {
            foreach (Assembly assembly in engine.assemblies)
            {
                foreach (Type type in assembly.GetExportedTypes())
                {
                    if (type.Namespace == name || (type.Namespace ?? "").StartsWith(name + "."))
                    {
                        engine.imports.Add(name);
                        return;
                    }
                }
            }
            throw new ArgumentException("Namespace '" + name + "' is in none of the engine's assemblies.");
        }
    }
}
