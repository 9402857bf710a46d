/*
 * Each test calls Build for a fresh scene, then feeds event lines through Level's Handle, the same
 * path Main gives standard input. It asserts on scene objects, the vehicle's fields and the static
 * flags. A wait of s seconds runs Math.Round(s / 0.02) frames, so each wait decides which Invokes
 * have come due.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Level;

public class LevelTests
{
    /// <summary>
    /// One boarding collision for each of the eight marines that Build tags "Marines".
    /// </summary>
    private static string[] eightMarines = Enumerable.Range(1, 8).Select(i => "OnCollisionEnter Marine" + i).ToArray();

    /// <summary>
    /// Runs the lines in order, one Handle call each, with no frames between them unless a line is
    /// a wait.
    /// </summary>
    private static void Play(params string[] lines) => System.Array.ForEach(lines, Handle);
    /// <summary>
    /// Counts active seats in both rows, so 16 means all eight marines are shown in each row.
    /// </summary>
    private static int SeatsShown() => Design.MarinesToEnterAndExitTheVehicle.Concat(Design.MarinesToEnterAndExitTheVehicle2).Count(m => m.activeSelf);

    [Fact]
    public void LoadingAtTheStartPoint()
    {
        Build();
        RCCCarCamera follow = Vehicle.Camera.GetComponent<RCCCarCamera>();
        Image icon = Vehicle.HUD.transform.GetChild(6).GetComponent<Image>();
        // "wait 1" runs 50 frames of 0.02 seconds.
        Play("OnTriggerStay StartPoint", "wait 1");
        // Find skips inactive and removed objects, so null means the start point was either hidden
        // or destroyed.
        Assert.Null(GameObject.Find("StartPoint"));
        Assert.False(follow.enabled || icon.enabled);
        Assert.True(ArmForceBehavior.isOnStop);
        Assert.Equal("EndPoint", GameObject.Find("Scripts").GetComponent<bl_MiniMapItem>().Target.name);
        // The camera's height must come within 0.01 of 3.95 after the 50 frames.
        Assert.Equal(3.95, Vehicle.Camera.transform.position.Y, 0.01);
        Play(eightMarines);
        // Boarding shows the seats at once, while count is still 0 because no frame has run since.
        Assert.Equal(16, SeatsShown());
        Assert.Equal(0, VehicleScript.count);
        Play("wait 1");
        // After another 50 frames, the army counts as in the car and the camera and HUD icons are
        // back on.
        Assert.True(VehicleScript.IsArmyinCar && follow.enabled && icon.enabled);
        Assert.False(ArmForceBehavior.isOnStop);
    }

    [Fact]
    public void UnloadingAtTheCamp()
    {
        Build();
        // No wait line, so unloading at the end point happens within the event itself.
        Play(eightMarines.Append("OnTriggerStay EndPoint").ToArray());
        Assert.Equal(0, SeatsShown());
        Assert.False(Vehicle.HUD.activeSelf);
        Assert.True(Design.LevelCompletePanel.activeSelf);
    }

    [Fact]
    public void AnEnemyShootsUntilHealthRunsOutOrTheVehicleLeaves()
    {
        Build();
        Animator enemy = GameObject.Find("Enemy").GetComponent<Animator>();
        Play("OnTriggerEnter Enemy", "wait 1");
        Assert.True(enemy.GetBool("IsWalkBwd") && enemy.GetBool("IsShoot"));
        Assert.Equal(-1, enemy.transform.forward.X, 0.001);
        // "wait 0.02" is a single frame, enough for the explosion to show but not the fail
        // animation.
        Play("health 0", "wait 0.02");
        Assert.True(Vehicle.Explosive.activeSelf && Vehicle.FireOnVehice.activeSelf && !Vehicle.MissionFailAnim.activeSelf);
        Play("wait 2");
        // 100 more frames show the fail animation; the panel needs another 63 frames, from "wait
        // 1.26".
        Assert.True(Vehicle.MissionFailAnim.activeSelf && !Design.LevelFailPanel.activeSelf);
        Play("wait 1.26");
        Assert.True(Design.LevelFailPanel.activeSelf);

        // A second Build in the same test, where the vehicle leaves before health runs out.
        Build();
        Play("OnTriggerEnter Enemy", "OnTriggerExit Enemy", "health 0", "wait 4");
        // The Enemy is found again because Build made a new one.
        enemy = GameObject.Find("Enemy").GetComponent<Animator>();
        Assert.False(enemy.GetBool("IsShoot") || Vehicle.Explosive.activeSelf || Design.LevelFailPanel.activeSelf);
    }

    [Fact]
    public void RunningAnEnemyOver()
    {
        Build();
        Animator enemy = GameObject.Find("Enemy").GetComponent<Animator>();
        // "wait 0.1" runs 5 frames after health drops to 0.
        Play("OnTriggerEnter Enemy", "OnCollisionEnter Enemy", "health 0", "wait 0.1");
        Assert.True(enemy.GetBool("isDead"));
        Assert.False(enemy.GetBool("IsShoot") || enemy.GetComponent<BoxCollider>().enabled || enemy.GetComponent<CharacterController>().enabled || Vehicle.Explosive.activeSelf);
    }

    [Fact]
    public void ABarrierOpensOnEnterAndClosesOnExit()
    {
        Build();
        Animator barrier = GameObject.Find("Barrier").GetComponent<Animator>();
        Play("OnTriggerEnter Barrier");
        Assert.True(barrier.GetBool("isopening"));
        Play("OnTriggerExit Barrier");
        Assert.False(barrier.GetBool("isopening"));
    }

    [Fact]
    public void AMine()
    {
        Build();
        GameObject mine = GameObject.Find("Mine");
        Play("OnTriggerEnter Mine");
        Assert.False(mine.GetComponent<BoxCollider>().enabled || Vehicle.Explosive.activeSelf);
        // Three frames pass before the explosion shows.
        Play("wait 0.06");
        Assert.True(Vehicle.Explosive.activeSelf && Vehicle.AudioExplode.isPlaying);
        Assert.Equal(mine.transform.position, Vehicle.Explosive.transform.position);
        // 130 more frames are enough for the fail panel.
        Play("wait 2.6");
        Assert.True(Design.LevelFailPanel.activeSelf);
    }

    [Fact]
    public void Water()
    {
        Build();
        Play("OnTriggerEnter Water");
        // Entering water shows the fail animation and hides the HUD at once, with no frame run.
        Assert.True(Vehicle.MissionFailAnim.activeSelf && !Vehicle.HUD.activeSelf && !Design.LevelFailPanel.activeSelf);
        Play("wait 2.6");
        Assert.True(Design.LevelFailPanel.activeSelf);
    }
}
