using Microsoft.JScript;
using Microsoft.JScript.Vsa;
using Xunit;

/// <summary>
/// Scripts for the test menus, bound by name as Setup binds its own.
/// </summary>
public static class MenuScripts
{
    public static TabHandler target;

    [JSFunction(JSFunctionAttributeEnum.HasThisObject | JSFunctionAttributeEnum.HasEngine)]
    public static object GoToTarget(object thisObj, VsaEngine scriptEngine)
    {
        return target;
    }

    [JSFunction(JSFunctionAttributeEnum.HasThisObject | JSFunctionAttributeEnum.HasEngine)]
    public static void ToggleDisplay(object thisObj, VsaEngine scriptEngine, object obj1)
    {
        ((TabHandler)obj1).display = !((TabHandler)obj1).display;
    }
}

/// <summary>
/// The menu rules, through small menus built as another caller of TabHandler would. No tab here is
/// given an engine, so each makes its own.
/// </summary>
[Collection("Console")]
public class TabHandlerTests
{
    private static TabHandler Tab(string name, string key, params TabHandler[] options)
    {
        TabHandler tab = new TabHandler();
        tab.name = name;
        tab.key = key;
        foreach (TabHandler option in options)
        {
            tab.pushTab(option);
        }
        return tab;
    }

    private static void SetScript(TabHandler tab, string method)
    {
        tab.script = FunctionDeclaration.JScriptFunctionDeclaration(typeof(MenuScripts).TypeHandle, method, method,
            new string[0], new JSLocalField[0], false, false, "", null, ((INeedEngine)tab).GetEngine());
    }

    [Fact]
    public void HiddenTabsAreSkippedAndTheFirstOfOneKeyWins()
    {
        TabHandler hidden = Tab("Hidden", "h");
        hidden.display = false;
        TabHandler top = Tab("Top", "t", hidden, Tab("First", "x"), Tab("Second", "x"));
        const string Options = "Options: [First(x)][Second(x)]\nkey: ";
        Assert.Equal("InTabs: \nEnter: [Top(t)]\n" + Options + Options + "Enter: [First(x)]\nBack: \nEnter: [Top(t)]\n" + Options,
            ConsoleRun.Run(top.gate, "h", "x").Output);
    }

    [Fact]
    public void NoVisibleOptionGoesBackAndBackKeepsOneStep()
    {
        TabHandler second = Tab("B", "b");
        SetScript(second, "ToggleDisplay");
        TabHandler first = Tab("A", "a", second);
        // B hides itself, so A has nothing to list and goes back to B, which shows itself again.
        Assert.Equal("InTabs: \nEnter: [A(a)]\nOptions: [B(b)]\nkey: Enter: [B(b)]\nBack: \nEnter: [A(a)]\nBack: \n"
            + "Enter: [B(b)]\nBack: \nEnter: [A(a)]\nOptions: [B(b)]\nkey: ",
            ConsoleRun.Run(first.gate, "b").Output);
    }

    [Fact]
    public void OpenAndBackDecideWhereAScriptLeads()
    {
        MenuScripts.target = Tab("End", "e");
        MenuScripts.target.back = false;
        TabHandler middle = Tab("Middle", "m");
        middle.open = false;
        SetScript(middle, "GoToTarget");
        TabHandler top = Tab("Top", "t", middle);
        SetScript(top, "GoToTarget");
        (string output, bool finished) = ConsoleRun.Run(top.gate, "m");
        Assert.True(finished);
        Assert.Equal("InTabs: \nEnter: [Top(t)]\nOptions: [Middle(m)]\nkey: Enter: [Middle(m)]\nEnter: [End(e)]\nOutTabs: \n", output);
    }

    [Fact]
    public void OptionsIsACopyOfTheSameTabs()
    {
        TabHandler first = Tab("First", "f");
        TabHandler second = Tab("Second", "s");
        TabHandler tab = Tab("Tab", "t", first, null, second);
        ArrayObject copy = tab.options;
        copy.push(Tab("Third", "h"));
        Assert.Equal(2, tab.length);
        Assert.Equal(2, tab.options.length);
        Assert.Same(first, copy[0]);
        Assert.Same(second, copy[1]);
    }

    [Fact]
    public void ImportScopeImportsTheSystemNamespaces()
    {
        GlobalScope scope = VsaEngine.CreateEngineAndGetGlobalScope(true, new string[] { "TabHandler, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null" });
        Assert.Null(new ImportScope(scope).ImportSystemNamespaces());
    }
}
