using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example as a user would, with its typed lines, and hands back what it printed.
static class Game
{
    public static string Start(params string[] lines) => Printed(Program.Start, lines);

    public static string Do(params string[] lines) => Printed(() => { }, lines);

    static string Printed(Action first, string[] lines)
    {
        TextWriter old = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        try
        {
            first();
            foreach (string l in lines) Program.Command(l);
        }
        finally { Console.SetOut(old); }
        return w.ToString();
    }

    public static Transform Player => GameObject.FindGameObjectWithTag("Player").transform;
    public static EasyEnemy Enemy => Object.FindObjectsOfType<EasyEnemy>()[0];

    public static void Near(float x, float y, float z, Vector3 v)
    {
        Assert.Equal(x, v.x, 2);
        Assert.Equal(y, v.y, 2);
        Assert.Equal(z, v.z, 2);
    }
}
