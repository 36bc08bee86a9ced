/// <summary>
/// A global scope that shares its parent's engine and, on request, imports the System and
/// System.Reflection namespaces into that engine.
/// </summary>
[System.Runtime.CompilerServices.CompilerGlobalScope]
public class ImportScope : Microsoft.JScript.GlobalScope
{
    public ImportScope(Microsoft.JScript.GlobalScope parent) : base(parent, parent.engine)
    {}
    public object ImportSystemNamespaces()
    {
        Microsoft.JScript.Import.JScriptImport("System", this.engine);
        Microsoft.JScript.Import.JScriptImport("System.Reflection", this.engine);
        return null;
    }
}
