/*
 * Checks a generated maze's walled shape and full connectivity, and the sound tracker's capacity,
 * order and radius rules.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MazeTests
{
    [Fact]
    public void A_20_by_20_maze_is_a_walled_41_grid_open_at_the_exit_and_all_reachable()
    {
        var maze = new Maze(20, 20);
        maze.generate();
        Assert.Equal((41, 41), (maze.w, maze.h));
        for (int i = 0; i < 41; i++)
        {
            Assert.True(maze.get_at(0, i) && maze.get_at(i, 0) && maze.get_at(i, 40));
            // The right edge is wall at every row but 39, which is the single opening.
            Assert.Equal(i != 39, maze.get_at(40, i));
        }
        // Cells past any edge read as wall, so the flood below needs no bounds checks.
        Assert.True(maze.get_at(-1, 5) && maze.get_at(5, -1) && maze.get_at(41, 5) && maze.get_at(5, 41));

        var seen = new HashSet<(int, int)> { (1, 1) };
        var todo = new Queue<(int, int)>(seen);
        while (todo.Count > 0)
        {
            var (i, j) = todo.Dequeue();
            foreach (var n in new[] { (i + 1, j), (i - 1, j), (i, j + 1), (i, j - 1) })
                if (!maze.get_at(n.Item1, n.Item2) && seen.Add(n)) todo.Enqueue(n);
        }
        for (int i = 0; i < 41; i++)
            for (int j = 0; j < 41; j++)
                Assert.True(maze.get_at(i, j) || seen.Contains((i, j)));
    }
}

public class TrackerTests
{
    [Fact]
    public void The_newest_sound_that_reaches_comes_first_of_the_ten_kept()
    {
        var t = new Tracker();
        // Eleven sounds go in but only ten come back, newest first, so the one at x 0 is the one
        // dropped.
        for (int i = 0; i < 11; i++) t.add_sound(i, 0, 100);
        for (int i = 10; i >= 1; i--) Assert.Equal(i, t.get_last_heard(0, 0).x);
        Assert.Equal(-1, t.get_last_heard(0, 0).x);
    }

    [Fact]
    public void The_edge_of_the_radius_counts_and_each_sound_checked_is_discarded()
    {
        var t = new Tracker();
        t.add_sound(0, 0, 30);
        t.add_sound(100, 100, 1);
        // (18, 24) is exactly 30 from the origin (a 3-4-5 triangle times 6), and the newer (100,
        // 100) sound is checked first, misses and is discarded.
        Vector2 heard = t.get_last_heard(18, 24);
        Assert.Equal((0f, 0f), (heard.x, heard.y));
        Assert.Equal(-1, t.get_last_heard(100, 100).x);
        t.add_sound(0, 0, 30);
        // A y of 24.1 puts the listener just past 30.
        Assert.Equal(-1, t.get_last_heard(18, 24.1f).x);
    }
}
