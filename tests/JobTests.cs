/*
 * Drives the game through the example's typed lines, one job of the game per test, then checks
 * what was printed, the live scene's objects and the game scripts' static fields. Each test opens
 * with Game.Start, which registers the scenes again and rebuilds scene 0 from a cleared object
 * list, and then continues on that state with Game.Do. Sound lines are matched by their text,
 * "sound: play NAME VOLUME".
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// One test a job of the game, through the scenes as the example builds them and its typed lines.
public class JobTests
{
    [Fact]
    public void Main_menu_shows_the_cursor_plays_the_theme_and_clicks_then_plays_or_quits()
    {
        // "click click" calls any menu script's public click method; exactly two click_sound lines
        // at 0.15 must be printed over both typed lines.
        string o = Game.Start("click click", "1 h");
        Assert.True(Cursor.visible);
        Assert.Contains("sound: play menu_theme 1 loop", o);
        Assert.Equal(2, Regex.Matches(o, "play click_sound 0.15").Count);
        // Do continues in the menu scene that Start left; the frame run after the click builds
        // scene 1.
        Game.Do("click Play");
        Assert.Equal(1, Engine.scene);
        Game.Start("click Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Maze_drawing_puts_blocks_posts_arms_floors_and_branches()
    {
        Game.Start("click Play");
        Maze m = MazeGenerator.maze;
        int border = 0, posts = 0, arms = 0, floors = 0;
        // Each grid cell is sorted into floor, border wall or inner wall (post); for a post, every
        // wall among its four neighbours counts as one arm.
        for (int i = 0; i < m.h; i++)
            for (int j = 0; j < m.w; j++)
                if (!m.get_at(i, j)) floors++;
                else if (i == 0 || j == 0 || i == m.h - 1 || j == m.w - 1) border++;
                else
                {
                    posts++;
                    arms += new[] { m.get_at(i - 1, j), m.get_at(i + 1, j), m.get_at(i, j - 1), m.get_at(i, j + 1) }.Count(w => w);
                }
        // Colliders are grouped by object name and by x plus z scale, rounded to two places, so
        // wall clones of different sizes fall into different groups.
        var made = Object.FindObjectsOfType<Collider>().GroupBy(c => (c.gameObject.name, System.Math.Round(c.transform.localScale.x + c.transform.localScale.z, 2)))
            .ToDictionary(g => g.Key, g => g.Count());
        Assert.Equal(border, made[("wall(Clone)", 6)]);
        Assert.Equal(posts, made[("wall(Clone)", 1.2)]);
        Assert.Equal(arms, made[("wall(Clone)", 1.8)]);
        Assert.Equal(floors, made[("floor(Clone)", 6)]);
        // Branches must cover a twentieth to a fifth of the floor cells, for example 20 to 80 for
        // 400 floors.
        Assert.InRange(made[("branch(Clone)", 2)], floors / 20, floors / 5);
    }

    [Fact]
    public void The_player_spawns_at_3_1_3()
    {
        Game.Start("click Play");
        Game.Near(3, 1, 3, Game.Player.position);
    }

    [Fact]
    public void Walking_and_looking_follow_keys_mouse_and_facing()
    {
        Game.Start("click Play", "60 w");
        Transform p = Game.Player;
        Noise noise = p.GetComponent<Noise>();
        Game.Near(3, 1, 8, p.position);
        Assert.Equal(10, noise.noise);
        // One frame of mouse 90 turns the player to face +x; a second of sprinting then covers 8
        // units, x 3 to 11.
        Game.Do("1 mouse 90 0", "60 w leftshift");
        Game.Near(11, 1, 8, p.position);
        Assert.Equal(25, noise.noise);
        // Backing up while crouched moves 1 unit in a second and lowers the player to y 0.5.
        Game.Do("60 s leftcontrol");
        Game.Near(10, 0.5f, 8, p.position);
        Game.Do("1 leftcontrol");
        Assert.Equal(5, noise.noise);
        // With control released the player stands at y 1 again; mouse Y 10 pitches the camera to
        // -10 degrees, read back as 350 because eulerAngles wraps into 0..360.
        Game.Do("1 mouse 0 10");
        Game.Near(10, 1, 8, p.position);
        Assert.Equal(2, noise.noise);
        Assert.Equal(350, p.Find("Camera").localEulerAngles.x, 2);
    }

    [Fact]
    public void Pitching_down_past_the_range_breaks_the_neck()
    {
        // Three frames at mouse Y -70 push the pitch out of range; the crack plays and scene 3
        // loads.
        string o = Game.Start("click Play", "3 mouse 0 -70");
        Assert.Contains("sound: play crack1 1", o);
        Assert.Equal(3, Engine.scene);
    }

    [Fact]
    public void Breathing_moving_and_the_heartbeat_drive_oxygen_and_health()
    {
        string o = Game.Start("click Play", "1 w", "1");
        Assert.Contains("sound: play backMusic 0.5 loop", o);
        float before = Player_Stats.Oxygen;
        // Thirty frames holding space, then one without: an inhale line and then an exhale line at
        // 0.6, from any numbered clip, and oxygen rises.
        o = Game.Do("30 space", "1");
        Assert.Matches("play inhale_slow_\\d 0.6[^$]*play exhale_slow_\\d 0.6", o);
        Assert.True(Player_Stats.Oxygen > before);
        Assert.Contains("play footsteps_fast 1 loop", Game.Do("1 w leftshift"));
        Assert.Equal(5.5f, Player_Stats.OxygenDrop);
        // At 50 oxygen a heartbeat plays within 30 frames, at a volume from 0.5 to 0.9.
        Player_Stats.Oxygen = 50;
        Assert.Matches("play heartbeat 0.[5-9]", Game.Do("30"));
        Player_Stats.Health = 0;
        // Three frames are enough for zero health to load scene 2, the load itself taking a frame.
        Game.Do("3");
        Assert.Equal(2, Engine.scene);
    }

    [Fact]
    public void The_players_noise_reaches_listeners_within_its_radius()
    {
        Game.Start("click Play");
        // Noise radius for each stance after its line: idle 0.5, holding space 3, crouched walk 5,
        // walk 10, sprint 25.
        foreach (var (line, radius) in new[] { ("1", 0.5f), ("2 space", 3f), ("1 leftcontrol w", 5f), ("1 w", 10f), ("1 w leftshift", 25f) })
        {
            Game.Do(line);
            Assert.Equal(radius, Player_Stats.NoiseRadius);
        }
        Vector3 p = Game.Player.position;
        // A listener 24.9 units away, inside the 25 radius, hears the player's x; the same query
        // straight after gives -1.
        Assert.Equal(p.x, SoundTracker.tracker.get_last_heard(p.x + 24.9f, p.z).x);
        Assert.Equal(-1, SoundTracker.tracker.get_last_heard(p.x + 24.9f, p.z).x);
    }

    [Fact]
    public void The_enemy_walks_to_a_sound_stands_stunned_and_kills_up_close()
    {
        Game.Start("click Play", "1");
        EasyEnemy e = Game.Enemy;
        e.transform.position = new Vector3(30, 1.9f, 30);
        // The enemy starts 10 units short of the sound in x and has moved 2 of them after a
        // second.
        SoundTracker.tracker.add_sound(40, 30, 30);
        Game.Do("60");
        Game.Near(32, 1.9f, 30, e.transform.position);
        e.stun();
        // Stunned, it stays put for 170 frames and has moved again by 190, so the stun ends
        // between the two.
        Game.Do("170");
        Game.Near(32, 1.9f, 30, e.transform.position);
        Game.Do("20");
        Assert.True(e.transform.position.x > 32);
        // Heard where it stands, it has arrived and wanders to cells on every side of the maze's middle.
        for (int i = 0; i < 60 && e.transform.position.x <= 60 && e.transform.position.z <= 60; i++)
        {
            e.transform.position = new Vector3(60, 1.9f, 60);
            SoundTracker.tracker.add_sound(60, 60, 1);
            Game.Do("1");
        }
        Assert.True(e.transform.position.x > 60 || e.transform.position.z > 60);
        // Being 1.5 units to the side and 0.9 above the player is close enough to kill within two
        // frames, which loads scene 2.
        e.transform.position = Game.Player.position + new Vector3(1.5f, 0.9f, 0);
        Game.Do("2");
        Assert.Equal(2, Engine.scene);
    }

    [Fact]
    public void Keys_1_to_3_choose_an_item_and_show_its_equipment_only()
    {
        Game.Start("click Play");
        Transform equipment = Game.Player.Find("Equipment");
        // Each key picks one item, and that item's equipment child is the only one shown.
        foreach (var (key, item, shown) in new[] { ("1", Items.items.taser, "TaserGun"), ("2", Items.items.flashlight, "Flashlight"), ("3", Items.items.firecracker, "Firecracker") })
        {
            Game.Do("1 " + key);
            Assert.Equal(item, Items.activeItem);
            foreach (string n in new[] { "TaserGun", "Flashlight", "Firecracker" })
                Assert.Equal(n == shown, equipment.Find(n).gameObject.activeSelf);
        }
    }

    [Fact]
    public void The_taser_stuns_the_enemy_in_front_and_its_last_shot_puts_it_away()
    {
        Game.Start("click Play", "1");
        EasyEnemy e = Game.Enemy;
        // Put 2.5 units straight ahead of the player at (3, 1, 3), who faces +z.
        e.transform.position = new Vector3(3, 1.9f, 5.5f);
        // Select the taser, release, then fire: each press needs a frame without the key before
        // it, because GetKeyDown compares with the previous frame.
        string o = Game.Do("1 1", "1", "1 mouse0");
        Assert.Contains("sound: play taser 1", o);
        Assert.True(e.stunned);
        Assert.Equal(2, Items.taserAmmo);
        // Two more shots, each after a release frame, empty the taser and leave no item held.
        Game.Do("1", "1 mouse0", "1", "1 mouse0");
        Assert.Equal(0, Items.taserAmmo);
        Assert.Equal(Items.items.nothing, Items.activeItem);
    }

    [Fact]
    public void A_firecracker_is_thrown_ahead_with_its_sound_and_calls_from_there()
    {
        Game.Start("click Play", "1");
        string o = Game.Do("1 3", "1 mouse0");
        Assert.Contains("sound: play firecracker 1", o);
        Assert.Equal(2, Items.firec_ammo);
        // The one live Rigidbody is the thrown clone, since the prefab is excluded: it sits 2
        // units ahead of the player and 0.6 up.
        Game.Near(3, 1.6f, 5, Object.FindObjectsOfType<Rigidbody>().Single().transform.position);
        // A listener 29.9 units away in x hears the throw's x of 3.
        Assert.Equal(3, SoundTracker.tracker.get_last_heard(32.9f, 5).x);
    }

    [Fact]
    public void The_flashlight_shines_while_the_button_is_held()
    {
        Game.Start("click Play", "1 2", "5 mouse0");
        GameObject spot = Game.Player.Find("Camera").Find("Spotlight").gameObject;
        Assert.True(spot.activeSelf);
        // A frame without mouse0 turns the spotlight off again.
        Game.Do("1");
        Assert.False(spot.activeSelf);
    }

    [Fact]
    public void Cures_end_their_wound_and_give_back_the_item_held()
    {
        Game.Start("click Play", "1 1");
        // All three wounds are set by hand; keys 4, 5 and 6 each clear one and then reselect the
        // taser chosen before.
        Player_Stats.State.bleeding = Player_Stats.State.poisoned = Player_Stats.State.terrified = true;
        Player_Stats.State.bleedCount = Player_Stats.State.poisonCount = Player_Stats.State.terrorCount = 5;
        Game.Do("1 4", "1 5", "1 6");
        Assert.False(Player_Stats.State.bleeding || Player_Stats.State.poisoned || Player_Stats.State.terrified);
        Assert.Equal(0, Player_Stats.State.bleedCount + Player_Stats.State.poisonCount + Player_Stats.State.terrorCount);
        Assert.Equal(Items.items.taser, Items.activeItem);
    }

    [Fact]
    public void Walking_into_a_branch_cracks_it_calls_the_enemy_and_sinks_it()
    {
        Game.Start("click Play", "1");
        // Takes the first branch still above ground; the player is put 1.2 units before it in z
        // and walks forward, for up to ten frames, until the crack.
        branch_sound b = Object.FindObjectsOfType<branch_sound>().First(s => s.transform.position.y > 0);
        Vector3 at = b.transform.position;
        Game.Player.position = new Vector3(at.x, 1, at.z - 1.2f);
        string o = "";
        for (int i = 0; i < 10 && !o.Contains("crack1"); i++) o = Game.Do("1 w");
        Assert.Contains("sound: play crack1 1", o);
        // The cracked branch sinks by 100, which is why Map skips branches below ground.
        Assert.Equal(at.y - 100, b.transform.position.y, 3);
        // Its sound is heard from 29.5 units off in x, at the branch's x.
        Assert.Equal(at.x, SoundTracker.tracker.get_last_heard(at.x + 29.5f, at.z - 1).x);
    }

    [Fact]
    public void The_hud_shows_the_stats_fills_the_bars_and_swaps_the_dot_for_the_crosshair()
    {
        Game.Start("click Play", "1");
        // Zero drop keeps oxygen at 50 over the two frames, so the text and the 0.4 bar fill can
        // be checked exactly.
        Player_Stats.OxygenDrop = 0;
        Player_Stats.Oxygen = 50;
        Game.Do("2");
        PlayerUItext hud = Object.FindObjectsOfType<PlayerUItext>()[0];
        Assert.Equal(new[] { "Oxygen: 50", "Health: " + Player_Stats.Health, "Noise: \n    0.5m", "Oxygen drop: 0 per ms", "State: holding" },
            new[] { hud.Oxygen.text, hud.Health.text, hud.Noise.text, hud.OxygenDrop.text, hud.State.text });
        Assert.Equal(0.4f, hud.OxygenBar.fillAmount, 3);
        Assert.Equal(Player_Stats.Health / 100, hud.HealthBar.fillAmount, 3);
        Assert.True(hud.transform.Find("MiddleDot").gameObject.activeSelf);
        // With the taser held, the crosshair replaces the middle dot.
        Game.Do("2 1");
        Assert.True(hud.transform.Find("CrossHair").gameObject.activeSelf);
        Assert.False(hud.transform.Find("MiddleDot").gameObject.activeSelf);
    }

    [Fact]
    public void Entering_the_exit_wins()
    {
        Game.Start("click Play", "1");
        // The exit's box starts at z 115.5 and the player's box edge is at z 113.5, so a second of
        // walking reaches it and the trigger loads scene 4.
        Game.Player.position = new Vector3(120, 1, 113);
        Game.Do("60 w");
        Assert.Equal(4, Engine.scene);
    }

    [Fact]
    public void An_end_menu_shows_the_cursor_and_returns_to_the_menu_or_quits()
    {
        // The neck-break death reaches end scene 3, which shows the cursor; Return goes to scene
        // 0, and the chained lines die again and then quit.
        Game.Start("click Play", "3 mouse 0 -70");
        Assert.True(Cursor.visible);
        Game.Do("click Return");
        Assert.Equal(0, Engine.scene);
        Game.Do("click Play", "3 mouse 0 -70", "click Quit");
        Assert.True(Engine.quit);
    }
}
