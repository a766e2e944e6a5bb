/*
 * Checks two game rules by driving scenes a frame at a time through the Play helpers: how
 * SwitchTool moves between the projectile types a level allows, and how the camera follows a zone
 * and where its zoom settles during a fast fall.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the game's behaviour rests on, related cases together.
/// </summary>
public class RuleTests
{
    [Fact]
    public void SwitchToolWrapsAndSkipsTheTypesTheLevelForbids()
    {
        Play.Load("TitleScreen");
        // Level1 with bouncy shots forbidden while the scene is built, so the one step after
        // MoveTo sees the rule: tabs [true, false, true].
        Host.RegisterScene("NoBouncy", () =>
        {
            Scenes.Level1();
            Play.Find<LevelDat>().CanUseBouncy = false;
        });
        GameManager.instance.MoveTo("NoBouncy");
        Host.Step(Play.Frame);
        Assert.Equal(new[] { true, false, true }, Play.Find<UIController>().uiToolTabs.Select(t => t.enabled));
        PlayerShoot shoot = GameManager.instance.player.GetComponent<PlayerShoot>();
        LevelDat level = LevelDat.instance;
        shoot.ProjectileSelected = PlayerShoot.Projectiles.Linear;
        shoot.SwitchTool(1);
        Assert.Equal(PlayerShoot.Projectiles.Linear, shoot.ProjectileSelected);
        // Going back from Linear wraps to Sticky, skipping the forbidden Bouncy.
        shoot.SwitchTool(-1);
        Assert.Equal(PlayerShoot.Projectiles.Sticky, shoot.ProjectileSelected);
        shoot.SwitchTool(-1);
        Assert.Equal(PlayerShoot.Projectiles.Linear, shoot.ProjectileSelected);
        level.CanUseNorm = false;
        shoot.ProjectileSelected = PlayerShoot.Projectiles.Sticky;
        // With only Sticky allowed, a step forward stays on Sticky.
        shoot.SwitchTool(1);
        Assert.Equal(PlayerShoot.Projectiles.Sticky, shoot.ProjectileSelected);
        level.CanUseBouncy = true;
        shoot.SwitchTool(1);
        Assert.Equal(PlayerShoot.Projectiles.Bouncy, shoot.ProjectileSelected);
        level.CanUseBouncy = level.CanUseSticky = false;
        shoot.SwitchTool(1);
        Assert.Equal(PlayerShoot.Projectiles.Bouncy, shoot.ProjectileSelected);
    }

    [Fact]
    public void CameraZonePullsTowardItsAccentsAndBoundsTheZoom()
    {
        GameObject player = Play.Level();
        Input.mousePosition = new Vector3(400, 300);
        Play.Put(player, 22, 1);
        // Five seconds lets the camera settle on the zone: centre (22, 5), size 6.
        Play.Run(5f);
        Assert.Same(Play.Find<ZoneScript>(), CamScript.instance.activeZone);
        Assert.Equal(22, CamScript.instance.transform.position.x, 0.05f);
        Assert.Equal(5, CamScript.instance.transform.position.y, 0.05f);
        Assert.Equal(6, Camera.main.orthographicSize, 0.05f);
        Play.Put(player, 0, 1000);
        Play.Run(0.1f);
        Assert.False(CamScript.instance.activeZone);
        Rigidbody2D rb = player.GetComponent<Rigidbody2D>();
        // Zero gravity and a set velocity keep the fall at 100 units per second for all six
        // seconds.
        rb.gravityScale = 0;
        rb.velocity = new Vector2(0, -100);
        Play.Run(6f);
        Assert.InRange(Camera.main.orthographicSize, 17.5f, 18f);
    }
}
