using System;
using JobOrdering2;

// A small job network: "S" is the dummy start and "E" the dummy end.
string[] fNode = { "S", "S", "A", "B", "A", "C", "D" };
string[] tNode = { "A", "B", "C", "C", "D", "E", "E" };
int[] cost = { 0, 0, 3, 1, 2, 2, 4 };
int maxStage = 0;

new pertCalc().pert(fNode.Length, "S", "E", ref fNode, ref tNode, ref cost, out pert_STR[] pert, ref maxStage);

foreach (pert_STR row in pert)
{
    Console.WriteLine($"{row.fNodeSt} -> {row.tNodeSt} start {row.fTime}");
}
Console.WriteLine($"maxStage {maxStage}");
