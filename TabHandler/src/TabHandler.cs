/*
 * Builds a console menu of nested tabs and walks it from typed keys. Each TabHandler keeps a name,
 * a key, visibility and navigation flags, an optional script and a JScript array of sub-tabs
 * filled by pushTab. gate drives the walk by repeatedly asking the current tab's action for the
 * next tab. action runs the tab's script, then optionsOpen lists the visible sub-tabs and reads a
 * key, or action falls back to the previously visited tab. Every late-bound JScript call goes
 * through the engine GetEngine supplies, which is created when none was set.
 */
using System;
using System.Collections;

[Serializable]
public class TabHandler : Microsoft.JScript.INeedEngine
{
    /// <summary>
    /// Backing fields for the properties below; init gives them their defaults before any setter
    /// can run.
    /// </summary>
    private string save_id;
    private bool save_display;
    private string save_name;
    private string save_key;
    public object values;
    private Microsoft.JScript.ScriptFunction save_script;
    private bool save_open;
    private bool save_back;
    private Microsoft.JScript.ArrayObject save_options;
    /// <summary>
    /// Kept out of serialization, so a deserialized tab has no engine until GetEngine or SetEngine
    /// provides one.
    /// </summary>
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
            // A null assignment is ignored, so id keeps its previous value, the empty string from
            // init at first; the name and key setters follow the same rule.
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
    /// Write-only; the stored function is read only by action, which calls it with this tab as its
    /// single argument.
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
    public virtual int length
    {
        get
        {
            // Coerces the JScript array's length to an Int32, so a tab with no pushed sub-tabs
            // gives 0.
            int result = (int)Microsoft.JScript.Convert.Coerce2(this.save_options.length, TypeCode.Int32, false);
            return result;
        }
    }
    public virtual Microsoft.JScript.ArrayObject options
    {
        get
        {
            // Returns a new array holding the same sub-tab objects at the same indexes, so pushing
            // onto or removing from the result leaves this tab's own list unchanged.
            Microsoft.JScript.ArrayObject copy = Microsoft.JScript.GlobalObject.Array.CreateInstance(new object[0]);
            unchecked
            {
                IEnumerator enumerator = Microsoft.JScript.ForIn.JScriptGetEnumerator(Microsoft.JScript.Convert.ToForInObject(this.save_options, ((Microsoft.JScript.INeedEngine)this).GetEngine()));
                while (enumerator.MoveNext())
                {
                    object index = enumerator.Current;
                    copy[index] = Microsoft.JScript.LateBinding.CallValue(((Microsoft.JScript.IActivationObject)((Microsoft.JScript.INeedEngine)this).GetEngine().ScriptObjectStackTop()).GetDefaultThisObject(), this.save_options, new object[]
                    {
                        index
                    }, false, true, ((Microsoft.JScript.INeedEngine)this).GetEngine());
                }
            }
            return copy;
        }
    }
    /// <summary>
    /// Sets the defaults the constructor relies on: empty strings, no script, an empty values
    /// object and an empty sub-tab array, with display, open and back all true.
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
        // For name "Files" and key "f" this gives "[Files(f)]"; with the defaults from init it
        // gives "[()]".
        return "[" + this.save_name + "(" + this.save_key + ")]";
    }
    private string inputLine(string msg1)
    {
        // Unless msg1 is a string (a null reference is not), the prompt stays empty and only ": "
        // is printed; the returned line is null once input has ended.
        string prompt = "";
        if (string.Equals(Microsoft.JScript.Typeof.JScriptTypeof(msg1), "string"))
        {
            prompt = msg1;
        }
        unchecked
        {
            Console.Write(prompt + ": ");
            return Console.ReadLine();
        }
    }
    /// <summary>
    /// Runs the navigation loop from this tab until some action returns null.
    /// </summary>
    public virtual void gate()
    {
        unchecked
        {
            // One equality object is reused for every comparison of the current and next tab in
            // the loop below.
            Microsoft.JScript.Equality equality = new Microsoft.JScript.Equality(54);
            Console.WriteLine("InTabs: ");
            TabHandler previous = null;
            TabHandler current = null;
            TabHandler next = this;
            do
            {
                // A tab is entered only when action returned a different one; returning the same
                // tab keeps previous unchanged. Example: root picks A (previous becomes root), A
                // goes back to root (previous becomes A), and a back from root then returns to A,
                // since back follows visit history rather than the tree.
                if (!equality.EvaluateEquality(current, next))
                {
                    previous = current;
                    current = next;
                }
                next = current.action(previous);
            }
            while (!Microsoft.JScript.Equality.JScriptEquals(next, null));
            Console.WriteLine("OutTabs: ");
        }
    }
    private TabHandler action(TabHandler base1)
    {
        unchecked
        {
            TabHandler result = null;
            // The entry is announced before the script runs, so anything the script prints follows
            // the tab's heading.
            this.tabEnter();
            if (!Microsoft.JScript.Equality.JScriptEquals(this.save_script, null))
            {
                // The script's returned tab is kept only when open is false; otherwise optionsOpen
                // below overwrites it, though the script has still run first.
                result = (TabHandler)this.save_script.Invoke(((Microsoft.JScript.IActivationObject)((Microsoft.JScript.INeedEngine)this).GetEngine().ScriptObjectStackTop()).GetDefaultThisObject(), new object[]
                {
                    this
                });
            }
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
            // Reached with null when the script gave nothing, or when open is true and no sub-tab
            // is visible; back then returns the tab gate passed as previous, which is null on the
            // first tab and so ends the walk.
            if (Microsoft.JScript.Equality.JScriptEquals(result, null) && this.save_back)
            {
                Console.WriteLine("Back: ");
                result = base1;
            }
            return result;
        }
    }
    private void tabEnter()
    {
        string text = this.tabText();
        // tabText is virtual, so an override returning an empty string suppresses the
        // announcement; the base version never returns empty.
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
        // Late bindings let the listing read display and call tabText on any option object, not
        // only on TabHandler instances.
        Microsoft.JScript.LateBinding displayBinding = new Microsoft.JScript.LateBinding("display");
        Microsoft.JScript.LateBinding tabTextBinding = new Microsoft.JScript.LateBinding("tabText");
        string listing = "";
        int index = 0;
        unchecked
        {
            TabHandler result;
            IEnumerator enumerator = Microsoft.JScript.ForIn.JScriptGetEnumerator(Microsoft.JScript.Convert.ToForInObject(this.save_options, ((Microsoft.JScript.INeedEngine)this).GetEngine()));
            while (enumerator.MoveNext())
            {
                // Each enumerated index is coerced to Int32 and used to fetch the option through a
                // late-bound indexed read.
                index = (int)Microsoft.JScript.Convert.Coerce2(enumerator.Current, TypeCode.Int32, false);
                displayBinding.obj = Microsoft.JScript.Convert.ToObject(Microsoft.JScript.LateBinding.CallValue(((Microsoft.JScript.IActivationObject)((Microsoft.JScript.INeedEngine)this).GetEngine().ScriptObjectStackTop()).GetDefaultThisObject(), this.save_options, new object[]
                {
                    index
                }, false, true, ((Microsoft.JScript.INeedEngine)this).GetEngine()), ((Microsoft.JScript.INeedEngine)this).GetEngine());
                // Options whose display converts to false are left out of the listing.
                if (Microsoft.JScript.Convert.ToBoolean(displayBinding.GetNonMissingValue(), true))
                {
                    object option = Microsoft.JScript.LateBinding.CallValue(((Microsoft.JScript.IActivationObject)((Microsoft.JScript.INeedEngine)this).GetEngine().ScriptObjectStackTop()).GetDefaultThisObject(), this.save_options, new object[]
                    {
                        index
                    }, false, true, ((Microsoft.JScript.INeedEngine)this).GetEngine());
                    TabHandler optionTab = option as TabHandler;
                    if (optionTab != null)
                    {
                        // Entries are concatenated with no separator, e.g. "[Files(f)][Edit(e)]".
                        listing += optionTab.tabText();
                    }
                    else
                    {
                        tabTextBinding.obj = Microsoft.JScript.Convert.ToObject(option, ((Microsoft.JScript.INeedEngine)this).GetEngine());
                        listing += Microsoft.JScript.Convert.ToString(tabTextBinding.Call(new object[0], false, false, ((Microsoft.JScript.INeedEngine)this).GetEngine()), true);
                    }
                }
            }
            if (!string.Equals(listing, ""))
            {
                // No way out but a matching key or the end of input. An unknown key prints the
                // options again and asks once more.
                while (true)
                {
                    Console.WriteLine("Options: " + listing);
                    string typedKey = this.inputLine("key");
                    if (typedKey == null)
                    {
                        throw new System.IO.EndOfStreamException();
                    }
                    // The second pass re-enumerates every option, visible or not, and returns the
                    // first whose display is true and whose key equals the typed line exactly,
                    // case included. Example: with A and B both keyed "a" and only B visible,
                    // typing "a" returns B; an empty line matches a tab whose key is still the
                    // default empty string.
                    enumerator = Microsoft.JScript.ForIn.JScriptGetEnumerator(Microsoft.JScript.Convert.ToForInObject(this.save_options, ((Microsoft.JScript.INeedEngine)this).GetEngine()));
                    while (enumerator.MoveNext())
                    {
                        index = (int)Microsoft.JScript.Convert.Coerce2(enumerator.Current, TypeCode.Int32, false);
                        TabHandler optionTab = (TabHandler)Microsoft.JScript.LateBinding.CallValue(((Microsoft.JScript.IActivationObject)((Microsoft.JScript.INeedEngine)this).GetEngine().ScriptObjectStackTop()).GetDefaultThisObject(), this.save_options, new object[]
                        {
                            index
                        }, false, true, ((Microsoft.JScript.INeedEngine)this).GetEngine());
                        if (optionTab.display && string.Equals(optionTab.key, typedKey))
                        {
                            return optionTab;
                        }
                    }
                }
            }
            else
            {
                // With no visible option, action then applies its back rule.
                result = null;
            }
            return result;
        }
    }
    public virtual void pushTab(TabHandler input1)
    {
        Microsoft.JScript.LateBinding pushBinding = new Microsoft.JScript.LateBinding("push");
        // A null tab is ignored; otherwise it is appended through the array's own push, so a tab
        // pushed twice is listed twice.
        if (!Microsoft.JScript.Equality.JScriptEquals(input1, null))
        {
            pushBinding.obj = this.save_options;
            Microsoft.JScript.LateBinding.CallValue(this.save_options, pushBinding.GetNonMissingValue(), new object[]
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
        // Creates an engine on demand when SetEngine was never called or deserialization left the
        // field empty; later calls reuse it.
        if (this.engine == null)
        {
            this.engine = Microsoft.JScript.Vsa.VsaEngine.CreateEngineWithType(typeof(TabHandler).TypeHandle);
        }
        return this.engine;
    }
    void Microsoft.JScript.INeedEngine.SetEngine(Microsoft.JScript.Vsa.VsaEngine engine)
    {
        // Replaces any engine, including one GetEngine created, so later late-bound calls use this
        // one.
        this.engine = engine;
    }
}
