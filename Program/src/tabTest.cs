using System;
using System.Runtime.CompilerServices;
using Microsoft.JScript;
using Microsoft.JScript.Vsa;

[CompilerGlobalScope]
public class TabNavigator : GlobalScope
{
    public static TabHandler tabTest1;
    public static TabHandler tabTest2;
    public static ScriptFunction AmericaScript;
    public static TabHandler tabTest3;
    public static ScriptFunction BritainScript;
    public static TabHandler tabTest4;
    public static ScriptFunction ChinaScript;
    public static TabHandler tabTest5;
    public static TabHandler tabTest6;
    public static ScriptFunction SecretScript;
    public static TabHandler tabTest7;
    public static ScriptFunction TokyoScript;
    public static TabHandler tabTest8;
    public static ScriptFunction OusakaScript;
    public static TabHandler tabTest9;
    public static ScriptFunction NagoyaScript;
    public static TabHandler tabTest10;
    public static ScriptFunction CloseScript;
    public static string line1;

    public TabNavigator(GlobalScope parent) : base(parent, parent.engine)
    {
    }

    public object Setup()
    {
        Import.JScriptImport("System", engine);
        Import.JScriptImport("System.Reflection", engine);

        // Each script is compiled from its JScript source text, and the name passed here must
        // match one of the static methods below that carry the same body.
        AmericaScript = FunctionDeclaration.JScriptFunctionDeclaration(typeof(TabNavigator).TypeHandle, "aaa", "aaa",
            new string[] { "obj1" },
            new JSLocalField[] { new JSLocalField("obj1", typeof(object).TypeHandle, 0) },
            false, false,
            "function aaa(obj1:Object)\r\n{\r\n\t//このfunctionをtabTest2.scriptに登録すると、引数obj1に登録先のTabHandlerオブジェクトが入力され、処理中に利用できます。\r\n\t//ここでは values.msg1 を利用しています。\r\n\tConsole.WriteLine(obj1.values.msg1);\r\n}",
            null, engine);
        BritainScript = FunctionDeclaration.JScriptFunctionDeclaration(typeof(TabNavigator).TypeHandle, "bbb", "bbb",
            new string[0], new JSLocalField[0], false, false,
            "function bbb(){Console.WriteLine(\"\\n/script/ Hello Britain!\\n\");}",
            null, engine);
        ChinaScript = FunctionDeclaration.JScriptFunctionDeclaration(typeof(TabNavigator).TypeHandle, "ccc", "ccc",
            new string[0], new JSLocalField[0], false, false,
            "function ccc(){Console.WriteLine(\"\\n/script/ Hello China!\\n\");}",
            null, engine);
        // The second local slot holds line1 for the input that the script reads; it stays separate
        // from the static field of the same name.
        SecretScript = FunctionDeclaration.JScriptFunctionDeclaration(typeof(TabNavigator).TypeHandle, "ddd", "ddd",
            new string[] { "obj1" },
            new JSLocalField[] { new JSLocalField("obj1", typeof(object).TypeHandle, 0), new JSLocalField("line1", typeof(string).TypeHandle, 1) },
            false, false,
            "function ddd(obj1:Object)\r\n{\r\n\tif(!obj1.open)\r\n\t{\r\n\t\tConsole.WriteLine(\"\\n/script/ Hello ......?\\n\");\r\n\t\tConsole.WriteLine(\"/script/ Do you want to close all?\");\r\n\t\tConsole.Write(\"/script/ If you input 'yes', 'closeTab' opens: \");\r\n\t\tvar line1:String=Console.ReadLine();\r\n\t\t//登録タブを開くことを許可します。\r\n\t\tif(line1==\"yes\")\r\n\t\t{\r\n\t\t\tobj1.open=true;\r\n\t\t\tConsole.WriteLine(\"/script/ 'closeTab' is open!\\n\");\r\n\t\t}\r\n\t}\r\n}",
            null, engine);
        TokyoScript = FunctionDeclaration.JScriptFunctionDeclaration(typeof(TabNavigator).TypeHandle, "eee", "eee",
            new string[0], new JSLocalField[0], false, false,
            "function eee(){Console.WriteLine(\"\\n/script/ Konnichiwa Tokyo!\\n\");}",
            null, engine);
        OusakaScript = FunctionDeclaration.JScriptFunctionDeclaration(typeof(TabNavigator).TypeHandle, "fff", "fff",
            new string[0], new JSLocalField[0], false, false,
            "function fff(){Console.WriteLine(\"\\n/script/ Konnichiwa Ousaka!\\n\");}",
            null, engine);
        // This script reads and writes tabTest6 directly instead of taking a handler argument, so
        // Setup must assign tabTest6 before this tab can run.
        NagoyaScript = FunctionDeclaration.JScriptFunctionDeclaration(typeof(TabNavigator).TypeHandle, "ggg", "ggg",
            new string[0],
            new JSLocalField[] { new JSLocalField("line1", typeof(string).TypeHandle, 0) },
            false, false,
            "function ggg()\r\n{\r\n\tConsole.WriteLine(\"\\n/script/ Konnichiwa Nagoya!\\n\");\r\n\tif(!tabTest6.display)\r\n\t{\r\n\t\tConsole.WriteLine(\"/script/ [Quiz] 愛知万博の愛称は？ ローマ字で答えを入力してください。\");\r\n\t\tConsole.Write(\"/script/ [Answer] \");\r\n\t\tvar line1:String=Console.ReadLine();\r\n\t\t//登録タブを開くことを許可します。\r\n\t\tif(line1==\"aichikyuuhaku\")\r\n\t\t{\r\n\t\t\ttabTest6.display=true;\r\n\t\t\tConsole.WriteLine(\"/script/ 'secretTab' is open! Go to the 'topTab'!\\n\");\r\n\t\t}\r\n\t\telse Console.WriteLine(\"/script/ Not correct. try again!\\n\");\r\n\t}\r\n}",
            null, engine);
        CloseScript = FunctionDeclaration.JScriptFunctionDeclaration(typeof(TabNavigator).TypeHandle, "hhh", "hhh",
            new string[0], new JSLocalField[0], false, false,
            "function hhh(){Console.WriteLine(\"\\n/script/ See you again!\\n\");}",
            null, engine);

        tabTest1 = new TabHandler();
        ((INeedEngine)tabTest1).SetEngine(engine);
        tabTest1.name = "top";
        tabTest1.key = "t";

        tabTest2 = new TabHandler();
        ((INeedEngine)tabTest2).SetEngine(engine);
        tabTest2.name = "America";
        tabTest2.key = "a";
        tabTest2.script = AmericaScript;
        // The greeting is stored as a late-bound member of tabTest2.values, so aaa can read
        // obj1.values.msg1 when the script is called with this handler.
        LateBinding msg1 = new LateBinding("msg1");
        msg1.obj = Microsoft.JScript.Convert.ToObject(tabTest2.values, engine);
        msg1.SetValue("\n/script/ Hello America!\n");
        // The America tab starts closed, like most region tabs; ddd on the secret tab shows how a
        // script sets open to true on its own handler.
        tabTest2.open = false;

        tabTest3 = new TabHandler();
        ((INeedEngine)tabTest3).SetEngine(engine);
        tabTest3.name = "Britain";
        tabTest3.key = "b";
        tabTest3.script = BritainScript;
        tabTest3.open = false;

        tabTest4 = new TabHandler();
        ((INeedEngine)tabTest4).SetEngine(engine);
        tabTest4.name = "China";
        tabTest4.key = "c";
        tabTest4.script = ChinaScript;
        tabTest4.open = false;

        tabTest5 = new TabHandler();
        ((INeedEngine)tabTest5).SetEngine(engine);
        tabTest5.name = "Japan";
        tabTest5.key = "j";
        // Japan has no script; it only leads to the city tabs pushed under it.
        tabTest5.script = null;

        tabTest6 = new TabHandler();
        ((INeedEngine)tabTest6).SetEngine(engine);
        // The secret tab starts hidden and is shown only once ggg sets display to true after a
        // correct quiz answer; its key is the empty string.
        tabTest6.display = false;
        tabTest6.name = "secret";
        tabTest6.key = "";
        tabTest6.script = SecretScript;
        tabTest6.open = false;

        tabTest7 = new TabHandler();
        ((INeedEngine)tabTest7).SetEngine(engine);
        tabTest7.name = "Tokyo";
        tabTest7.key = "to";
        tabTest7.script = TokyoScript;
        tabTest7.open = false;

        tabTest8 = new TabHandler();
        ((INeedEngine)tabTest8).SetEngine(engine);
        tabTest8.name = "Ousaka";
        tabTest8.key = "o";
        tabTest8.script = OusakaScript;
        tabTest8.open = false;

        tabTest9 = new TabHandler();
        ((INeedEngine)tabTest9).SetEngine(engine);
        tabTest9.name = "Nagoya";
        tabTest9.key = "n";
        tabTest9.script = NagoyaScript;
        tabTest9.open = false;

        tabTest10 = new TabHandler();
        ((INeedEngine)tabTest10).SetEngine(engine);
        tabTest10.name = "Close";
        // This key is the same as the China tab's key; the two never appear in the same list,
        // since China hangs under top and Close hangs under secret.
        tabTest10.key = "c";
        tabTest10.script = CloseScript;
        tabTest10.open = false;
        // The close tab sets back to false, unlike every other tab, which leave it at its default.
        tabTest10.back = false;


        // The links form a cycle: top lists Japan and secret, and both of those list top again, so
        // the user can always navigate back up.
        tabTest1.pushTab(tabTest2);
        tabTest1.pushTab(tabTest3);
        tabTest1.pushTab(tabTest4);
        tabTest1.pushTab(tabTest5);
        tabTest1.pushTab(tabTest6);

        tabTest5.pushTab(tabTest1);
        tabTest5.pushTab(tabTest7);
        tabTest5.pushTab(tabTest8);
        tabTest5.pushTab(tabTest9);

        tabTest6.pushTab(tabTest1);

        tabTest6.pushTab(tabTest10);


        // Control passes to the top tab only after every tab is created, scripted and linked, so
        // the menu loop sees the complete graph from its first prompt.
        tabTest1.gate(); // 発動！


        // A final ReadLine waits for input after the menu returns, which keeps the console window
        // open.
        line1 = Console.ReadLine();

        return null;
    }

    [JSFunction(JSFunctionAttributeEnum.HasThisObject | JSFunctionAttributeEnum.HasEngine)]
    public static void aaa(object thisObj, VsaEngine scriptEngine, object obj1)
    {
        //このfunctionをtabTest2.scriptに登録すると、引数obj1に登録先のTabHandlerオブジェクトが入力され、処理中に利用できます。
        //ここでは values.msg1 を利用しています。
        LateBinding values = new LateBinding("values");
        LateBinding msg1 = new LateBinding("msg1");
        // Two lookups are needed, first values on the handler and then msg1 on that object;
        // GetNonMissingValue is used at each step.
        values.obj = Microsoft.JScript.Convert.ToObject(obj1, scriptEngine);
        msg1.obj = Microsoft.JScript.Convert.ToObject(values.GetNonMissingValue(), scriptEngine);
        Console.WriteLine(msg1.GetNonMissingValue());
    }

    [JSFunction(JSFunctionAttributeEnum.HasThisObject | JSFunctionAttributeEnum.HasEngine)]
    public static void bbb(object thisObj, VsaEngine scriptEngine) { Console.WriteLine("\n/script/ Hello Britain!\n"); }

    [JSFunction(JSFunctionAttributeEnum.HasThisObject | JSFunctionAttributeEnum.HasEngine)]
    public static void ccc(object thisObj, VsaEngine scriptEngine) { Console.WriteLine("\n/script/ Hello China!\n"); }

    [JSFunction(JSFunctionAttributeEnum.HasThisObject | JSFunctionAttributeEnum.HasEngine)]
    public static void ddd(object thisObj, VsaEngine scriptEngine, object obj1)
    {
        LateBinding openGetter = new LateBinding("open");
        // A second binding is kept for the write, and it is bound to the handler only when a write
        // actually happens.
        LateBinding openSetter = new LateBinding("open");
        openGetter.obj = Microsoft.JScript.Convert.ToObject(obj1, scriptEngine);
        // The prompt appears only while the handler is still closed; after one "yes" the question
        // is never asked again.
        if (!Microsoft.JScript.Convert.ToBoolean(openGetter.GetNonMissingValue(), true))
        {
            Console.WriteLine("\n/script/ Hello ......?\n");
            Console.WriteLine("/script/ Do you want to close all?");
            Console.Write("/script/ If you input 'yes', 'closeTab' opens: ");
            string line1 = Console.ReadLine();
            //登録タブを開くことを許可します。
            if (line1 == "yes")
            {
                openSetter.obj = Microsoft.JScript.Convert.ToObject(obj1, scriptEngine);
                openSetter.SetValue(true);
                Console.WriteLine("/script/ 'closeTab' is open!\n");
            }
        }
    }

    [JSFunction(JSFunctionAttributeEnum.HasThisObject | JSFunctionAttributeEnum.HasEngine)]
    public static void eee(object thisObj, VsaEngine scriptEngine) { Console.WriteLine("\n/script/ Konnichiwa Tokyo!\n"); }

    [JSFunction(JSFunctionAttributeEnum.HasThisObject | JSFunctionAttributeEnum.HasEngine)]
    public static void fff(object thisObj, VsaEngine scriptEngine) { Console.WriteLine("\n/script/ Konnichiwa Ousaka!\n"); }

    [JSFunction(JSFunctionAttributeEnum.HasThisObject | JSFunctionAttributeEnum.HasEngine)]
    public static void ggg(object thisObj, VsaEngine scriptEngine)
    {
        Console.WriteLine("\n/script/ Konnichiwa Nagoya!\n");
        // Once the secret tab is shown, later visits print only the greeting and skip the quiz.
        if (!tabTest6.display)
        {
            Console.WriteLine("/script/ [Quiz] 愛知万博の愛称は？ ローマ字で答えを入力してください。");
            Console.Write("/script/ [Answer] ");
            string line1 = Console.ReadLine();
            //登録タブを開くことを許可します。
            if (line1 == "aichikyuuhaku")
            {
                tabTest6.display = true;
                Console.WriteLine("/script/ 'secretTab' is open! Go to the 'topTab'!\n");
            }
            else Console.WriteLine("/script/ Not correct. try again!\n");
        }
    }

    [JSFunction(JSFunctionAttributeEnum.HasThisObject | JSFunctionAttributeEnum.HasEngine)]
    public static void hhh(object thisObj, VsaEngine scriptEngine) { Console.WriteLine("\n/script/ See you again!\n"); }
}

public class Program
{
    public static void Main(String[] args)
    {
        // The engine must be able to load the TabHandler assembly by this display name, alongside
        // mscorlib and System, before Setup runs.
        GlobalScope globalScope = VsaEngine.CreateEngineAndGetGlobalScope(true, new string[] {
            "TabHandler, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null",
            "mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089",
            "System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" });
        TabNavigator navigator = new TabNavigator(globalScope);
        // The navigator is pushed as the current script scope while Setup runs and popped again
        // once it returns.
        globalScope.engine.PushScriptObject(navigator);
        navigator.Setup();
        globalScope.engine.PopScriptObject();
    }
}
