/*
 * Tests that build a job network from a compact link string, run pertCalc.pert on it, and check
 * the returned rows' order, node numbers and start times, and the stage count written back through
 * maxStage. The Pert helper turns the links into the parallel from, to and cost arrays that pert
 * takes by ref.
 */
using System;
using System.Linq;
using JobOrdering2;
using Xunit;

public class PertCalcTests
{
    // Links are "from>to:cost" separated by spaces; "S" is the dummy start and "E" the dummy end.
    private static pert_STR[] Pert(string links, ref int maxStage)
    {
        // Splitting on both '>' and ':' gives three parts per link, so "A>C:3" becomes A, C and 3.
        string[][] parts = links.Split(' ').Select(l => l.Split('>', ':')).ToArray();
        string[] fNode = parts.Select(p => p[0]).ToArray();
        string[] tNode = parts.Select(p => p[1]).ToArray();
        int[] cost = parts.Select(p => int.Parse(p[2])).ToArray();
        new pertCalc().pert(parts.Length, "S", "E", ref fNode, ref tNode, ref cost, out pert_STR[] pert, ref maxStage);
        return pert;
    }

    private const string Network = "S>A:0 S>B:0 A>C:3 B>C:1 A>D:2 C>E:2 D>E:4";

    [Fact]
    public void PertDropsDummyStartLinksAndOrdersByStartThenFromNameDescending()
    {
        int maxStage = 0;
        pert_STR[] pert = Pert(Network, ref maxStage);

        // C is reached by A (3) and B (1): its start is the longer path, 3.
        Assert.Equal("B@0 A@0 A@0 D@2 C@3", string.Join(" ", pert.Select(p => p.fNodeSt + "@" + p.fTime)));
        // Ordinal sorting makes this check independent of how the two A rows tie.
        Assert.Equal(
            new[] { "A1>C3@0", "A1>D4@0", "B2>C3@0", "C3>E5@3", "D4>E5@2" },
            pert.Select(p => $"{p.fNodeSt}{p.fNode}>{p.tNodeSt}{p.tNode}@{p.fTime}").OrderBy(s => s, StringComparer.Ordinal));
        // Here maxStage equals the largest start time, C's 3.
        Assert.Equal(3, maxStage);
    }

    [Fact]
    public void NameComparerLOrdersByToNameAscending()
    {
        int maxStage = 0;
        pert_STR[] pert = Pert(Network, ref maxStage);
        Array.Sort(pert, new NameComparerL());
        Assert.Equal("CCDEE", string.Concat(pert.Select(p => p.tNodeSt)));
    }

    [Fact]
    public void LargerCallerMaxStageIsKept()
    {
        int maxStage = 100;
        Pert(Network, ref maxStage);
        Assert.Equal(100, maxStage);
    }

    [Fact]
    public void EqualStartsKeepFromNameDescendingPastSixteenRows()
    {
        int maxStage = 0;
        // All twenty jobs start at 0, so only the from-name descending tie-break decides their
        // order.
        string links = string.Join(" ", Enumerable.Range(0, 20).Select(n => $"S>J{n:00}:0 J{n:00}>E:2"));
        pert_STR[] pert = Pert(links, ref maxStage);
        Assert.Equal(Enumerable.Range(0, 20).Reverse().Select(n => $"J{n:00}"), pert.Select(p => p.fNodeSt));
    }

    [Fact]
    public void OneLinkNetworkGivesOneRow()
    {
        int maxStage = 0;
        // Without an S link, the lone row still starts at 0 and maxStage stays 0.
        pert_STR row = Assert.Single(Pert("X>E:3", ref maxStage));
        Assert.Equal(("X", "E", 0), (row.fNodeSt, row.tNodeSt, row.fTime));
        Assert.Equal(0, maxStage);
    }
}
