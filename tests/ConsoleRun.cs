using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xunit;

[CollectionDefinition("Console", DisableParallelization = true)]
public class ConsoleCollection
{
}

public class InputEndedException : Exception
{
}

/// <summary>
/// Standard input that hands out the given lines and then throws, since the menu never ends on
/// its own.
/// </summary>
public class LinesReader : TextReader
{
    private readonly Queue<string> lines;

    public LinesReader(string[] lines)
    {
        this.lines = new Queue<string>(lines);
    }

    public int Left
    {
        get { return lines.Count; }
    }

    public override string ReadLine()
    {
        if (lines.Count == 0)
        {
            throw new InputEndedException();
        }
        return lines.Dequeue();
    }
}

public static class ConsoleRun
{
    /// <summary>
    /// Runs a menu on the given input lines and returns what it printed, and whether it finished by
    /// itself rather than by running out of input. A run that outlasts the time limit fails.
    /// </summary>
    public static (string Output, bool Finished) Run(Action menu, params string[] lines)
    {
        LinesReader input = new LinesReader(lines);
        StringWriter output = new StringWriter();
        Console.SetIn(input);
        Console.SetOut(output);
        Task run = Task.Run(menu);
        Task.WhenAny(run, Task.Delay(TimeSpan.FromSeconds(30))).Wait();
        Assert.True(run.IsCompleted, "The menu hung after printing:\n" + output);
        try
        {
            run.GetAwaiter().GetResult();
            Assert.True(input.Left == 0, "The menu finished before reading all its input.");
            return (output.ToString(), true);
        }
        catch (InputEndedException)
        {
            return (output.ToString(), false);
        }
    }
}
