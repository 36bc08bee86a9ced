using System;
using System.Collections;

/// <summary>
/// Holds one menu node. Sub-tabs sit in a script array, and an optional script runs each time the
/// tab is entered. The script engine is excluded from serialization and is recreated on demand.
/// </summary>
[Serializable]
public class TabHandler : Microsoft.JScript.INeedEngine
{
    private string save_id;
    private bool save_display;
    private string save_name;
    private string save_key;
    public object values;
    private Microsoft.JScript.ScriptFunction save_script;
    private bool save_open;
    private bool save_back;
    private Microsoft.JScript.ArrayObject save_options;
    [NonSerialized]
    private Microsoft.JScript.Vsa.VsaEngine engine;
    public virtual string id
    {
        get
        {
            string result = this.save_id;
            return result;
        }
        set
        {
            // A null assignment is ignored, so the id keeps its last value and starts as "".
            if (value != null)
            {
                this.save_id = value;
            }
        }
    }
    public virtual bool display
    {
        get
        {
            bool result = this.save_display;
            return result;
        }
        set
        {
            if (!Microsoft.JScript.Equality.JScriptEquals(value, null))
            {
                this.save_display = value;
            }
        }
    }
    public virtual string name
    {
        get
        {
            string result = this.save_name;
            return result;
        }
        set
        {
            if (value != null)
            {
                this.save_name = value;
            }
        }
    }
    public virtual string key
    {
        get
        {
            string result = this.save_key;
            return result;
        }
        set
        {
            if (value != null)
            {
                this.save_key = value;
            }
        }
    }
    /// <summary>
    /// Write-only. Pass null to detach the script, which action then skips.
    /// </summary>
    public virtual Microsoft.JScript.ScriptFunction script
    {
        set
        {
            this.save_script = value;
        }
    }
    public virtual bool open
    {
        get
        {
            bool result = this.save_open;
            return result;
        }
        set
        {
            if (!Microsoft.JScript.Equality.JScriptEquals(value, null))
            {
                this.save_open = value;
            }
        }
    }
    public virtual bool back
    {
        get
        {
            bool result = this.save_back;
            return result;
        }
        set
        {
            if (!Microsoft.JScript.Equality.JScriptEquals(value, null))
            {
                this.save_back = value;
            }
        }
    }
    /// <summary>
    /// Coerces the script array's length to Int32 for callers typed in C#.
    /// </summary>
    public virtual int length
    {
        get
        {
            int result = (int)Microsoft.JScript.Convert.Coerce2(this.save_options.length, TypeCode.Int32, false);
            return result;
        }
    }
    /// <summary>
    /// Returns a new array holding the same entries under the same keys. Adding to or removing from
    /// it leaves save_options unchanged, but the tabs inside are shared.
    /// </summary>
    public virtual Microsoft.JScript.ArrayObject options
    {
        get
        {
            Microsoft.JScript.ArrayObject ArrayObject = Microsoft.JScript.GlobalObject.Array.CreateInstance(new object[0]);
            object obj = null;
            unchecked
            {
                IEnumerator enumerator = Microsoft.JScript.ForIn.JScriptGetEnumerator(Microsoft.JScript.Convert.ToForInObject(this.save_options, ((Microsoft.JScript.INeedEngine)this).GetEngine()));
                while (enumerator.MoveNext())
                {
                    object obj2 = enumerator.Current;
                    obj = obj2;
                    ArrayObject[obj] = Microsoft.JScript.LateBinding.CallValue(((Microsoft.JScript.IActivationObject)(object)((Microsoft.JScript.INeedEngine)this).GetEngine().ScriptObjectStackTop()).GetDefaultThisObject(), this.save_options, new object[]
                    {
                        obj
                    }, false, true, ((Microsoft.JScript.INeedEngine)this).GetEngine());
                }
            }
            Microsoft.JScript.ArrayObject result = ArrayObject;
            return result;
        }
    }
    /// <summary>
    /// Defaults: the tab is visible, lists its options and allows going back. Name, key and id are
    /// empty.
    /// </summary>
    private void init()
    {
        this.save_id = "";
        this.save_display = true;
        this.save_name = "";
        this.save_key = "";
        this.values = Microsoft.JScript.GlobalObject.Object.CreateInstance(new object[0]);
        this.save_script = null;
        this.save_open = true;
        this.save_back = true;
        this.save_options = Microsoft.JScript.GlobalObject.Array.CreateInstance(new object[0]);
    }
    public virtual string tabText()
    {
        // A tab named "File" with key "f" renders as "[File(f)]".
        string result = "[" + this.save_name + "(" + this.save_key + ")]";
        return result;
    }
    /// <summary>
    /// A prompt that is not a string is replaced by "", so only ": " is written.
    /// </summary>
    private string inputLine(string msg1)
    {
        string text = "";
        if (string.Equals(Microsoft.JScript.Typeof.JScriptTypeof(msg1), "string"))
        {
            text = msg1;
        }
        string result;
        unchecked
        {
            Console.Write(text + ": ");
            string text2 = Console.ReadLine();
            result = text2;
        }
        return result;
    }
    /// <summary>
    /// Runs the navigation loop from this tab until some action returns null. tabHandler3 is the
    /// next tab, tabHandler2 the current one and tabHandler the previous one.
    /// </summary>
    public virtual void gate()
    {
        unchecked
        {
            Microsoft.JScript.Equality Equality = new Microsoft.JScript.Equality(54);
            Console.WriteLine("InTabs: ");
            TabHandler tabHandler = null;
            TabHandler tabHandler2 = null;
            TabHandler tabHandler3 = this;
            do
            {
                // When the next tab is the current one, previous is left alone, so Back still
                // returns to the earlier tab. Only one step of history is kept. Going back from B
                // to A makes B the previous tab, so a second Back returns to B.
                if (!Equality.EvaluateEquality(tabHandler2, tabHandler3))
                {
                    tabHandler = tabHandler2;
                    tabHandler2 = tabHandler3;
                }
                // Back hands the previous tab to action. From the starting tab this is null, which
                // ends the loop.
                tabHandler3 = tabHandler2.action(tabHandler);
            }
            while (!Microsoft.JScript.Equality.JScriptEquals(tabHandler3, null));
            Console.WriteLine("OutTabs: ");
        }
    }
    /// <summary>
    /// Returns the next tab, or null to leave gate.
    /// </summary>
    private TabHandler action(TabHandler base1)
    {
        unchecked
        {
            TabHandler result = null;
            this.tabEnter();
            // The script gets this tab as its argument. Its result must be a TabHandler or null,
            // or the cast throws.
            if (!Microsoft.JScript.Equality.JScriptEquals(this.save_script, null))
            {
                result = (TabHandler)this.save_script.Invoke(((Microsoft.JScript.IActivationObject)(object)((Microsoft.JScript.INeedEngine)this).GetEngine().ScriptObjectStackTop()).GetDefaultThisObject(), new object[]
                {
                    this
                });
            }
            // When open is true, the menu result replaces whatever the script returned.
            if (this.open)
            {
                // At the end of input no key can come, so navigation ends.
                try
                {
                    result = this.optionsOpen();
                }
                catch (System.IO.EndOfStreamException)
                {
                    return null;
                }
            }
            TabHandler result2;
            // With back disabled, a null result is returned as is and navigation ends.
            if (Microsoft.JScript.Equality.JScriptEquals(result, null) && this.save_back)
            {
                Console.WriteLine("Back: ");
                result2 = base1;
            }
            else
            {
                result2 = result;
            }
            return result2;
        }
    }
    private void tabEnter()
    {
        string text = this.tabText();
        if (!string.Equals(text, ""))
        {
            Console.WriteLine("Enter: " + text);
        }
    }
    /// <summary>
    /// Lists the visible sub-tabs and blocks until the typed key matches one of them. Returns null
    /// at once when nothing is visible, and throws EndOfStreamException at the end of input.
    /// </summary>
    private TabHandler optionsOpen()
    {
        Microsoft.JScript.LateBinding displayBinding = new Microsoft.JScript.LateBinding("display");
        Microsoft.JScript.LateBinding tabTextBinding = new Microsoft.JScript.LateBinding("tabText");
        string text = "";
        int num = 0;
        unchecked
        {
            TabHandler result;
            IEnumerator enumerator = Microsoft.JScript.ForIn.JScriptGetEnumerator(Microsoft.JScript.Convert.ToForInObject(this.save_options, ((Microsoft.JScript.INeedEngine)this).GetEngine()));
            while (enumerator.MoveNext())
            {
                int num2 = (int)Microsoft.JScript.Convert.Coerce2(enumerator.Current, TypeCode.Int32, false);
                num = num2;
                // Entries are read through late binding, so any script object with a display
                // property can take part in the listing.
                displayBinding.obj = Microsoft.JScript.Convert.ToObject(Microsoft.JScript.LateBinding.CallValue(((Microsoft.JScript.IActivationObject)(object)((Microsoft.JScript.INeedEngine)this).GetEngine().ScriptObjectStackTop()).GetDefaultThisObject(), this.save_options, new object[]
                {
                    num
                }, false, true, ((Microsoft.JScript.INeedEngine)this).GetEngine()), ((Microsoft.JScript.INeedEngine)this).GetEngine());
                if (Microsoft.JScript.Convert.ToBoolean(displayBinding.GetNonMissingValue(), true))
                {
                    object option = Microsoft.JScript.LateBinding.CallValue(((Microsoft.JScript.IActivationObject)(object)((Microsoft.JScript.INeedEngine)this).GetEngine().ScriptObjectStackTop()).GetDefaultThisObject(), this.save_options, new object[]
                    {
                        num
                    }, false, true, ((Microsoft.JScript.INeedEngine)this).GetEngine());
                    TabHandler optionTab = option as TabHandler;
                    // Non-TabHandler entries are asked for their own tabText by name.
                    if (optionTab != null)
                    {
                        text += optionTab.tabText();
                    }
                    else
                    {
                        tabTextBinding.obj = Microsoft.JScript.Convert.ToObject(option, ((Microsoft.JScript.INeedEngine)this).GetEngine());
                        text += Microsoft.JScript.Convert.ToString(tabTextBinding.Call(new object[0], false, false, ((Microsoft.JScript.INeedEngine)this).GetEngine()), true);
                    }
                }
            }
            // An empty listing means no selectable option, so the prompt is skipped.
            if (!string.Equals(text, ""))
            {
                TabHandler tabHandler = null;
                string text2 = "";
                // No way out but a matching key or the end of input. An unknown key prints the
                // options again and asks once more.
                while (true)
                {
                    Console.WriteLine("Options: " + text);
                    text2 = this.inputLine("key");
                    if (text2 == null)
                    {
                        throw new System.IO.EndOfStreamException();
                    }
                    enumerator = Microsoft.JScript.ForIn.JScriptGetEnumerator(Microsoft.JScript.Convert.ToForInObject(this.save_options, ((Microsoft.JScript.INeedEngine)this).GetEngine()));
                    while (enumerator.MoveNext())
                    {
                        int num3 = (int)Microsoft.JScript.Convert.Coerce2(enumerator.Current, TypeCode.Int32, false);
                        num = num3;
                        // Here every entry must be a TabHandler, or the cast throws.
                        tabHandler = (TabHandler)Microsoft.JScript.LateBinding.CallValue(((Microsoft.JScript.IActivationObject)(object)((Microsoft.JScript.INeedEngine)this).GetEngine().ScriptObjectStackTop()).GetDefaultThisObject(), this.save_options, new object[]
                        {
                            num
                        }, false, true, ((Microsoft.JScript.INeedEngine)this).GetEngine());
                        // Keys compare case-sensitively. A hidden tab is never chosen, and with
                        // duplicate keys the first in enumeration order wins.
                        if (tabHandler.display && string.Equals(tabHandler.key, text2))
                        {
                            result = tabHandler;
                            return result;
                        }
                    }
                }
            }
            else
            {
                TabHandler tabHandler = null;
                result = tabHandler;
            }
            return result;
        }
    }
    public virtual void pushTab(TabHandler input1)
    {
        Microsoft.JScript.LateBinding lateBinding = new Microsoft.JScript.LateBinding("push");
        // Null is ignored and no entry is added.
        if (!Microsoft.JScript.Equality.JScriptEquals(input1, null))
        {
            Microsoft.JScript.ArrayObject arrayObject = this.save_options;
            lateBinding.obj = arrayObject;
            // Calls the script array's own push method, so the new tab gets the next index after
            // length.
            Microsoft.JScript.LateBinding.CallValue(arrayObject, lateBinding.GetNonMissingValue(), new object[]
            {
                input1
            }, false, false, ((Microsoft.JScript.INeedEngine)this).GetEngine());
        }
    }
    public TabHandler()
    {
        this.init();
    }
    Microsoft.JScript.Vsa.VsaEngine Microsoft.JScript.INeedEngine.GetEngine()
    {
        // Created lazily, which also covers instances whose engine was dropped by serialization or
        // never set.
        if ((object)this.engine == null)
        {
            this.engine = Microsoft.JScript.Vsa.VsaEngine.CreateEngineWithType(typeof(TabHandler).TypeHandle);
        }
        return this.engine;
    }
    void Microsoft.JScript.INeedEngine.SetEngine(Microsoft.JScript.Vsa.VsaEngine engine)
    {
        this.engine = engine;
    }
}
