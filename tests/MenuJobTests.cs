using System.Linq;
using Xunit;

/// <summary>
/// The menu's jobs, run through Program.Main as a user types them.
/// </summary>
[Collection("Console")]
public class MenuJobTests
{
    private const string Top = "Enter: [top(t)]\nOptions: [America(a)][Britain(b)][China(c)][Japan(j)]\nkey: ";
    private const string TopWithSecret = "Enter: [top(t)]\nOptions: [America(a)][Britain(b)][China(c)][Japan(j)][secret()]\nkey: ";
    private const string Japan = "Enter: [Japan(j)]\nOptions: [top(t)][Tokyo(to)][Ousaka(o)][Nagoya(n)]\nkey: ";
    private static readonly string[] ShowSecret = { "j", "n", "aichikyuuhaku", "t" };

    private static (string Output, bool Finished) Menu(params string[] lines)
    {
        return ConsoleRun.Run(() => Program.Main(new string[0]), lines);
    }

    [Fact]
    public void StartListsTheRegionsWithSecretHidden()
    {
        Assert.Equal("InTabs: \n" + Top, Menu().Output);
        // At the end of input the menu ends instead of listing the options for ever.
        Assert.Equal(("InTabs: \n" + Top + "OutTabs: \n", true), Menu((string)null));
    }

    [Fact]
    public void RegionsGreetAndGoBackToTop()
    {
        Assert.Equal("InTabs: \n" + Top
            + "Enter: [America(a)]\n\n/script/ Hello America!\n\nBack: \n" + Top
            + "Enter: [Britain(b)]\n\n/script/ Hello Britain!\n\nBack: \n" + Top
            + "Enter: [China(c)]\n\n/script/ Hello China!\n\nBack: \n" + Top,
            Menu("a", "b", "c").Output);
    }

    [Fact]
    public void JapanLeadsToItsCitiesAndBackToTop()
    {
        Assert.Equal("InTabs: \n" + Top + Japan
            + "Enter: [Tokyo(to)]\n\n/script/ Konnichiwa Tokyo!\n\nBack: \n" + Japan
            + "Enter: [Ousaka(o)]\n\n/script/ Konnichiwa Ousaka!\n\nBack: \n" + Japan + Top,
            Menu("j", "to", "o", "t").Output);
    }

    [Fact]
    public void NagoyaQuizShowsSecretOnceAnsweredRight()
    {
        string output = Menu("j", "n", "wrong", "n", "aichikyuuhaku", "n", "t").Output;
        Assert.Contains("/script/ [Answer] /script/ Not correct. try again!\n", output);
        Assert.Contains("/script/ [Answer] /script/ 'secretTab' is open! Go to the 'topTab'!\n", output);
        Assert.Equal(2, output.Split("[Quiz]").Length - 1);
        Assert.EndsWith("Enter: [Nagoya(n)]\n\n/script/ Konnichiwa Nagoya!\n\nBack: \n" + Japan + TopWithSecret, output);
    }

    [Fact]
    public void SecretOpensOnlyOnYes()
    {
        string output = Menu(ShowSecret.Concat(new[] { "", "no", "", "yes" }).ToArray()).Output;
        Assert.EndsWith(TopWithSecret
            + "Enter: [secret()]\n\n/script/ Hello ......?\n\n/script/ Do you want to close all?\n/script/ If you input 'yes', 'closeTab' opens: Back: \n" + TopWithSecret
            + "Enter: [secret()]\n\n/script/ Hello ......?\n\n/script/ Do you want to close all?\n/script/ If you input 'yes', 'closeTab' opens: /script/ 'closeTab' is open!\n\n"
            + "Options: [top(t)][Close(c)]\nkey: ", output);
    }

    [Fact]
    public void CloseEndsTheMenuAfterOneLastLine()
    {
        (string output, bool finished) = Menu(ShowSecret.Concat(new[] { "", "yes", "c", "bye" }).ToArray());
        Assert.True(finished);
        Assert.EndsWith("key: Enter: [Close(c)]\n\n/script/ See you again!\n\nOutTabs: \n", output);
    }

    [Fact]
    public void UnknownKeyAsksAgain()
    {
        Assert.Equal("InTabs: \n" + Top + "Options: [America(a)][Britain(b)][China(c)][Japan(j)]\nkey: ", Menu("x").Output);
    }
}
