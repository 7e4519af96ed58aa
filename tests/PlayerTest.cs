using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The player and the scripts keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty player and reads what the scripts log.
public abstract class PlayerTest : IDisposable
{
    private readonly StringWriter log = new StringWriter();
    private readonly TextWriter console = Console.Out;

    protected PlayerTest()
    {
        Host.Reset();
        Console.SetOut(log);
    }

    // What was logged since the last call.
    protected string TakeLog()
    {
        string text = log.ToString();
        log.GetStringBuilder().Clear();
        return text;
    }

    protected static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

    public void Dispose() => Console.SetOut(console);
}
