/*
 * Checks camera pitch limits, how low oxygen costs health, a thrown firecracker's lifetime and
 * item choice with no ammo, each through scripted play.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The rules that the jobs rest on, where a job's own test does not catch them.
public class RuleTests
{
    [Fact]
    public void The_view_pitches_down_and_up_only_within_its_range()
    {
        Game.Start("click Play", "10 mouse 0 -10");
        Transform camera = Game.Player.Find("Camera");
        // Looking down stops at 60 degrees and looking up stops at 300, which is Unity's form of
        // -60.
        Assert.Equal(60, camera.localEulerAngles.x, 2);
        Game.Do("20 mouse 0 10");
        Assert.Equal(300, camera.localEulerAngles.x, 2);
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void Health_falls_only_at_40_oxygen_or_less_and_faster_as_it_falls()
    {
        Game.Start("click Play", "1");
        Player_Stats.OxygenDrop = 0;
        Player_Stats.Oxygen = 41;
        Game.Do("20");
        Assert.Equal(100, Player_Stats.Health);
        Player_Stats.Oxygen = 20;
        // Each loop waits up to 20 steps for the first health loss, which is 2.5 at oxygen 20 and
        // then 5 at oxygen 0.
        for (int i = 0; i < 20 && Player_Stats.Health == 100; i++) Game.Do("1");
        Assert.Equal(97.5f, Player_Stats.Health, 3);
        Player_Stats.Oxygen = 0;
        for (int i = 0; i < 20 && Player_Stats.Health == 97.5f; i++) Game.Do("1");
        Assert.Equal(92.5f, Player_Stats.Health, 3);
    }

    [Fact]
    public void A_firecracker_lasts_4_and_a_half_seconds_before_the_next_can_be_thrown()
    {
        Game.Start("click Play", "1 3", "1 mouse0", "1", "1 mouse0");
        // The second click, made while a firecracker is still live, spends no ammo.
        Assert.Equal(2, Items.firec_ammo);
        Game.Do("255");
        Assert.Single(Object.FindObjectsOfType<Rigidbody>());
        // The firecracker is still there 257 steps after the throw and gone by 270, which is 4.5
        // seconds at 60 steps a second.
        Game.Do("13");
        Assert.Empty(Object.FindObjectsOfType<Rigidbody>());
        Game.Do("1 mouse0");
        Assert.Equal(1, Items.firec_ammo);
    }

    [Fact]
    public void The_taser_and_firecracker_cannot_be_chosen_without_ammo()
    {
        Game.Start("click Play", "1 2");
        Items.taserAmmo = 0;
        Items.firec_ammo = 0;
        Game.Do("1 1", "1 3");
        Assert.Equal(Items.items.flashlight, Items.activeItem);
    }
}
