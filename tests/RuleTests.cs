/*
 * Checks the rules that the game tests rest on: collision distance rules, when a wave ends, how
 * the tower ghost reacts to where it is held, a shot meeting an enemy out of combat, and how
 * malformed commands are answered. Each test starts a fresh menu or game through Play and then
 * steers single objects directly, with the mouse or through their fields.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Exposes CollisionObject's protected checks so they can be called with chosen lists and
    /// radii.
    /// </summary>
    private class Probe : CollisionObject
    {
        public CollisionObject Overlapping(List<CollisionObject> aObjects) => CheckCollision(aObjects, m_fCollisionRadius);
        public CollisionObject Core(List<CollisionObject> aObjects, float fRadius) => CheckCollisionToCore(aObjects, fRadius);
    }

    /// <summary>
    /// A Shelter serves as a bare collision target with a radius of 0.5.
    /// </summary>
    private static CollisionObject At(float x, float y, float z = 0.0f)
    {
        var rObject = new GameObject("Target").AddComponent<Shelter>();
        rObject.m_fCollisionRadius = 0.5f;
        rObject.transform.position = new Vector3(x, y, z);
        return rObject;
    }

    [Fact]
    public void ACollisionCountsBothRadii_ACoreCheckOnlyItsOwn_AndTheNearestWins()
    {
        Play.Game();
        var rProbe = new GameObject("Probe").AddComponent<Probe>();
        // The side target is 1.4 away in x but 50 away in z, and is still found, so z is ignored.
        // Since one at 1.6 is missed, the probe's radius plus 0.5 lies between 1.4 and 1.6; the
        // core check misses with 1.0 and hits with 1.4, so the target's own radius isn't added.
        CollisionObject rSide = At(1.4f, 0.0f, 50.0f);
        var aObjects = new List<CollisionObject> { rSide };
        Assert.Same(rSide, rProbe.Overlapping(aObjects));
        Assert.Null(rProbe.Core(aObjects, 1.0f));
        Assert.Same(rSide, rProbe.Core(aObjects, 1.4f));
        Assert.Null(rProbe.Overlapping(new List<CollisionObject> { At(1.6f, 0.0f) }));
        // At 1.2 the target above is nearer than the side one at 1.4, and it is the one returned.
        CollisionObject rAbove = At(0.0f, 1.2f);
        aObjects.Add(rAbove);
        Assert.Same(rAbove, rProbe.Overlapping(aObjects));
    }

    [Fact]
    public void AWaveEndsOnlyOnceAllItsEnemiesHaveSpawnedAndDied()
    {
        LevelManager rLevel = Play.Game();
        // After 2.1 s two of the first wave's enemies exist, and killing both still leaves the
        // level Attacking.
        Play.Run("wave", "wait 2.1");
        BaseEnemyScript[] aEnemies = rLevel.m_aListEnemies.Cast<BaseEnemyScript>().ToArray();
        Assert.Equal(2, aEnemies.Length);
        aEnemies[0].VTakeDamage(null, 100.0f);
        Assert.Contains("Attacking", Play.Run("wait 0.02"));
        // The first wave's third enemy is still to come.
        aEnemies[1].VTakeDamage(null, 100.0f);
        Assert.Contains("Attacking", Play.Run("wait 0.02"));
        // The third enemy arrives within a second, and only its death ends the wave.
        Play.Run("wait 1");
        ((BaseEnemyScript)rLevel.m_aListEnemies.Single()).VTakeDamage(null, 100.0f);
        Assert.Contains("Deploying", Play.Run("wait 0.02"));
    }

    [Fact]
    public void TheGhostIsFadedAndCancelledOverATowerOrOutsideTheDeploymentArea_AndTooLittleCurrencyStartsNone()
    {
        LevelManager rLevel = Play.Game();
        Play.Run("drag 0 -6 1");
        // Holding control 1, the ghost's alpha is 0.2 over the cannon at (-6, 1), 1.0 inside
        // deployment at (-8, -2) and 0.2 just past the edge at x -4.2; releasing there places
        // nothing, and the currency stays 60.
        Object.FindObjectsOfType<UIControlTower>()[1].OnPointerDown();
        float Alpha(float x, float y)
        {
            Host.SetMouse(new Vector3(x, y), false, false);
            Host.RunFrames(1);
            return Play.Find<UIControlTowerHolder>().GetComponent<SpriteRenderer>().color.a;
        }
        Assert.Equal(0.2f, Alpha(-6.5f, 1.5f));
        Assert.Equal(1.0f, Alpha(-8.0f, -2.0f));
        Assert.Equal(0.2f, Alpha(-4.2f, -2.0f));
        Host.SetMouse(new Vector3(-4.2f, -2.0f), false, true);
        Assert.Contains("currency 60 | player (-5.0, 0.0) health 100 | areas shown | enemies 0 towers 1", Play.Run("wait 0.02"));
        Assert.False(Play.Find<UIControlTowerHolder>());
        // Dropping onto the cannon also places nothing.
        Assert.Contains("currency 60 | player (-5.0, 0.0) health 100 | areas shown | enemies 0 towers 1", Play.Run("drag 1 -6 1.5"));

        // With 10 currency, control 3, which costs 20, starts no ghost, and its drag places
        // nothing.
        rLevel.m_iCurrency = 10;
        Object.FindObjectsOfType<UIControlTower>()[3].OnPointerDown();
        Assert.False(Play.Find<UIControlTowerHolder>());
        Assert.Contains("currency 10 | player (-5.0, 0.0) health 100 | areas shown | enemies 0 towers 1", Play.Run("drag 3 -8 -3"));
    }

    [Fact]
    public void AnEnemyOutOfCombatDestroysTheShotsThatTouchIt()
    {
        LevelManager rLevel = Play.Game();
        Play.Run("drag 0 -6 1");
        rLevel.m_eCurrentLevelState = LevelManager.ELevelState.ElevelState_Attacking;
        // The clam at (1, 1) lies on the cannon's line and is held still.
        var rClam = Play.Enemy<EnemyClam>(1.0f, 1.0f);
        rClam.m_iEnemySpeed = 0;
        Play.Run("wait 1");
        var rBall = Play.Find<CannonProjectile>();
        // Wide enough for the clam to touch it before it comes near enough to hurt the clam.
        rBall.m_fCollisionRadius = 2.0f;
        Play.Run("wait 1");
        // The widened shot is destroyed on contact without hurting the clam, which stays out of
        // combat at 30.
        Assert.False(rBall);
        Assert.False(rClam.fighting);
        Assert.Equal(30.0f, rClam.m_fEnemyHealth);
    }

    [Fact]
    public void TheExampleAnswersAMistakeInOneLineAndChangesNothing()
    {
        Program.Start();
        // Each bad command gets a one-line answer and leaves the scene and state as they were.
        Assert.Equal("No LevelManager button in MainMenu", Program.Run("wave"));
        Assert.Equal("Malformed command: jump", Program.Run("jump"));
        Assert.Equal("Malformed command: wait soon", Program.Run("wait soon"));
        Assert.Equal("Malformed command: click 1", Program.Run("click 1"));
        Assert.Equal("MainMenu", Program.Status());
        Play.Game();
        Assert.Equal("No shop control 4 in Game", Program.Run("drag 4 -6 1"));
        Assert.Contains("currency 100 | player (-5.0, 0.0) health 100 | areas shown | enemies 0 towers 0", Program.Status());
    }
}
