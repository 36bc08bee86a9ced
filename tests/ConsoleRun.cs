using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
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
/// its own. A null line is the end of input, which every later read sees too.
/// </summary>
public class LinesReader : TextReader
{
    private readonly Queue<string> lines;
    private bool ended;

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
        if (lines.Count == 0 && !ended)
        {
            throw new InputEndedException();
        }
        string line = lines.Count == 0 ? null : lines.Dequeue();
        ended = line == null;
        return line;
    }
}

/// <summary>
/// Standard output that throws once it has taken more than any menu run here prints, so a menu
/// that goes round without reading fails instead of hanging.
/// </summary>
public class CappedWriter : TextWriter
{
    private readonly StringBuilder text = new StringBuilder();

    public override Encoding Encoding
    {
        get { return Encoding.Unicode; }
    }

    public override void Write(char value)
    {
        if (text.Length == 100000)
        {
            throw new InvalidOperationException("The menu went round without reading:\n" + text.ToString(0, 2000));
        }
        text.Append(value);
    }

    public override string ToString()
    {
        return text.ToString();
    }
}

public static class ConsoleRun
{
    /// <summary>
    /// Runs a menu on the given input lines and returns what it printed, and whether it finished by
    /// itself rather than by running out of input.
    /// </summary>
    public static (string Output, bool Finished) Run(Action menu, params string[] lines)
    {
        LinesReader input = new LinesReader(lines);
        CappedWriter output = new CappedWriter();
        Console.SetIn(input);
        Console.SetOut(output);
        try
        {
            menu();
        }
        catch (InputEndedException)
        {
            return (output.ToString(), false);
        }
        Assert.True(input.Left == 0, "The menu finished before reading all its input.");
        return (output.ToString(), true);
    }
}
