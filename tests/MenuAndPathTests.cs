/*
 * Drives the game through scripted steps to check three things: sensitivity scales turning, Return
 * then Play restarts a fresh game, and the enemy's two path searches give valid paths over the
 * laid floor.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Vec = EasyEnemy.Vec;

public class SensitivityTests
{
    static float Turn(float sensitivity)
    {
        // Sets the menu sensitivity before playing, then reads the yaw after one horizontal mouse
        // move.
        Game.Start("click AdjustSensitivity " + sensitivity, "click Play", "1 mouse 10 0");
        return Game.Player.eulerAngles.y;
    }

    [Fact]
    public void The_menus_sensitivity_scales_how_far_the_mouse_turns_the_view() => Assert.Equal(2 * Turn(1), Turn(2), 2);
}

public class NewGameTests
{
    [Fact]
    public void After_the_enemy_ends_a_game_Return_and_Play_start_one_alive_and_armed()
    {
        Game.Start("click Play", "1", "1 1", "1", "1 mouse0", "1 3", "1 mouse0");
        Game.Enemy.transform.position = Game.Player.position;
        // Oxygen then stays at exactly 100 through the steps after the restart.
        Player_Stats.OxygenDrop = 0;
        Game.Do("2", "click Return", "click Play", "5");
        Assert.Equal(1, UnityEngine.Engine.scene);
        Assert.Equal((100f, 100f, 3, 3), (Player_Stats.Health, Player_Stats.Oxygen, Items.taserAmmo, Items.firec_ammo));
    }
}

public class PathTests
{
    // A cell is open where the drawer laid a floor, at world x and z three times the cell's x and y.
    static HashSet<(int, int)> floors;
    static bool Open(Vec v) => floors.Contains((v.x, v.y));

    static void Joins(List<Vec> path, Vec start, Vec end)
    {
        // Paths run from end back to start, repeat no cell, and move to an adjacent open cell at
        // each step.
        Assert.True(path[0] == end && path[path.Count - 1] == start);
        Assert.Equal(path.Count, new HashSet<Vec>(path).Count);
        for (int i = 1; i < path.Count; i++)
            Assert.True(Open(path[i]) && System.Math.Abs(path[i].x - path[i - 1].x) + System.Math.Abs(path[i].y - path[i - 1].y) == 1);
    }

    [Fact]
    public void Both_searches_join_open_cells_with_open_neighbours_and_the_shortest_follows_a_corridor()
    {
        Game.Start("click Play");
        floors = UnityEngine.Object.FindObjectsOfType<UnityEngine.Collider>().Where(c => c.gameObject.name == "floor(Clone)")
            .Select(c => ((int)c.transform.position.x / 3, (int)c.transform.position.z / 3)).ToHashSet();
        EasyEnemy enemy = Game.Enemy;
        int found = 0;
        // x starts at 3 so the end cell, x - 2, stays at 1 or more.
        for (int x = 3; x < 40; x++)
            for (int y = 1; y < 40; y++)
            {
                Vec start = new Vec(x, y), middle = new Vec(x - 1, y), end = new Vec(x - 2, y);
                if (!Open(start) || !Open(middle) || !Open(end)) continue;
                // Three open cells in a row give a two-step straight path, which the shortest
                // search must return exactly, end first.
                Assert.Equal(new[] { end, middle, start }, enemy.ShortestPathFunction(start, end));
                // The depth-first search may return null, so only its non-null paths are checked,
                // and at least one must exist.
                List<Vec> path = enemy.DFS(start, end, new HashSet<Vec>(), 0);
                if (path != null) Joins(path, start, end);
                found += path == null ? 0 : 1;
            }
        Assert.True(found > 0);
        Assert.Null(enemy.ShortestPathFunction(new Vec(1, 1), new Vec(0, 0)));
    }
}
