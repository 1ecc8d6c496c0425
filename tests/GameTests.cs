/*
 * Exercises each game behaviour end to end through Play, which restarts the program and the game
 * scene in each test and then feeds text commands (drag, wave, wait, click, panel) whose returned
 * status line is checked along with objects found in the scene. Enemies are placed straight from
 * the enemy manager's prefabs with Play.Enemy, and some tests set public fields such as the level
 * state, enemy speed or enemy health to isolate one behaviour. The asserted numbers rest on the
 * starting layout shown in the status: the player at (-5, 0), currency 100 and the areas shown.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test for each thing the game does, through the example.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Deployment runs from x -10 to -4, no man's land from -4 to 2 and the enemy area from 6 to
    /// 10, leaving a gap from 2 to 6; the enemy area spans y -5 to 5.
    /// </summary>
    [Fact]
    public void AreasAreBuiltFromTheExtentsAndStages_AndMissingArtIsLogged()
    {
        LevelManager rLevel = Play.Game();
        Rect rDeploy = rLevel.GetAreaDeployment(), rNomans = rLevel.GetAreaNomansLand(), rEnemy = rLevel.GetAreaEnemySpawn();
        Play.Near(-10.0f, rDeploy.x);
        Play.Near(-4.0f, rDeploy.x + rDeploy.width);
        Play.Near(-4.0f, rNomans.x);
        Play.Near(2.0f, rNomans.x + rNomans.width);
        Play.Near(6.0f, rEnemy.x);
        Play.Near(10.0f, rEnemy.x + rEnemy.width);
        Assert.Equal((-5.0f, 10.0f), (rEnemy.y, rEnemy.height));
        // The deployment marker sits at the area's centre, (-10 + -4) / 2 = -7, and is scaled to
        // the area's size, 6 wide and 10 high.
        Transform rArea = GameObject.Find("AreaDeployment").transform;
        Play.Near(-7.0f, rArea.position.x);
        Play.Near(6.0f, rArea.localScale.x);
        Play.Near(10.0f, rArea.localScale.y);
        Assert.Contains("areas shown", Program.Status());

        // A LevelManager added without its textures or prefab writes one error for each missing
        // piece to the log within a frame.
        new GameObject("Bare level").AddComponent<LevelManager>();
        Host.RunFrames(1);
        Assert.Contains("Error: One of the textures has not been added", Play.Log.ToString());
        Assert.Contains("Error: An empty prefab object has not been supplied", Play.Log.ToString());
    }

    [Fact]
    public void WavesSpawnOnTheRightEdge_EndWhenAllAreDead_AndTheLastPlaysTheEndSound()
    {
        LevelManager rLevel = Play.Game();
        // A spike tower on the shelter finishes the starfish, which walks past the player.
        Play.Run("drag 3 -9 0");
        // Starting a wave switches to Attacking and hides the areas, with no enemy spawned yet.
        Assert.Contains("Attacking | currency 80 | player (-5.0, 0.0) health 100 | areas hidden | enemies 0", Play.Run("wave"));
        Play.Run("wait 1.1", "wave");
        // Within 1.1 s one enemy exists, near the enemy area's right edge at x 10 and inside its y
        // range; a second follows within another second.
        var rFirst = (BaseEnemyScript)rLevel.m_aListEnemies.Single();
        Assert.InRange(rFirst.transform.position.x, 9.5f, 10.0f);
        Assert.InRange(rFirst.transform.position.y, -5.0f, 5.0f);
        Assert.Contains("enemies 2", Play.Run("wait 1"));

        // Once the wave's enemies are dead, the level goes back to Deploying and shows the areas
        // again.
        Assert.Contains("Deploying | currency 80 | player (-5.0, 0.0) health", Play.Run("wait 30"));
        Assert.Contains("areas shown | enemies 0", Program.Status());
        // The end sound sits on the enemy manager: the first wave's end leaves it silent, and the
        // second wave's end starts it.
        AudioSource rEndSound = Play.Find<enemyManager>().GetComponent<AudioSource>();
        Assert.False(rEndSound.isPlaying);
        Play.Run("wave", "wait 40");
        Assert.Equal(LevelManager.ELevelState.ELevelState_Deploying, rLevel.m_eCurrentLevelState);
        Assert.True(rEndSound.isPlaying);
    }

    [Fact]
    public void EnemiesWalkLeftThenToTheShelter_AndStopAndStrikeWithinRange()
    {
        Play.Game();
        // Worked: in one second the clam goes from x 5 to about 1, 4 units a second straight left
        // with y held at 3; in the next second it turns down toward the shelter and passes x 0.
        var rClam = Play.Enemy<EnemyClam>(5.0f, 3.0f);
        Play.Run("wait 1");
        Play.Near(1.0f, rClam.transform.position.x, 0.1f);
        Play.Near(3.0f, rClam.transform.position.y);
        Play.Run("wait 1");
        Assert.True(rClam.transform.position.x < 0.0f && rClam.transform.position.y < 3.0f);

        Play.Game();
        var rCrab = Play.Enemy<EnemyCrab>(-3.0f, 2.0f);
        Play.Run("wait 2");
        // The crab, spawned two units from the player, closes in, stops 1.125 units away and
        // strikes for 4, taking the player from 100 to 96.
        Play.Near(1.125f, ((Vector2)(rCrab.transform.position - Play.Player.transform.position)).magnitude);
        Assert.Equal(96.0f, Play.Player.GetHealth());
        Assert.Contains("crab attack", Play.Played);
    }

    [Fact]
    public void TheAlbatrossFiresAShotThatHurtsItsTargetAndIsGone()
    {
        Play.Game();
        // At 2.5 units the albatross fires instead of closing in; its shot exists by 0.35 s, lands
        // before 0.65 s for 5 damage and is destroyed on the hit.
        Play.Enemy<EnemyAlbatross>(-2.5f, 0.0f);
        Play.Run("wait 0.35");
        Assert.True(Play.Find<AlbatrossProjectile>());
        Assert.Equal(100.0f, Play.Player.GetHealth());
        Play.Run("wait 0.3");
        Assert.Equal(95.0f, Play.Player.GetHealth());
        Assert.False(Play.Find<AlbatrossProjectile>());
    }

    [Fact]
    public void TheStarfishSpinsPastThePlayer_AndItsFirstHitSetsOffItsDeath()
    {
        Play.Game();
        // The cannon goes at (-7, 2), on the starfish's line and behind the player.
        Play.Run("drag 0 -7 2");
        var rStarfish = Play.Enemy<EnemyStarfish>(-3.0f, 2.0f);
        // 720 degrees in the first second is two full turns about z.
        float fSpin = rStarfish.transform.localEulerAngles.z;
        Play.Run("wait 1");
        Assert.True(rStarfish.transform.position.x < -5.5f);
        Play.Near(fSpin + 720.0f, rStarfish.transform.localEulerAngles.z, 1.0f);
        Play.Run("wait 1.5");
        Assert.True(rStarfish.transform.position.x < -8.5f);
        // It passes the player without harm; its first contact, with the cannon, leaves the cannon
        // at 50 and sets the Animator's die flag, and only its death clip plays.
        Assert.Equal((100.0f, 50.0f), (Play.Player.GetHealth(), Play.Find<CannonTower>().GetHealth()));
        Assert.True(rStarfish.GetComponent<Animator>().GetBool("die"));
        Assert.Equal(new[] { "starfish die" }, Play.Played);
    }

    [Fact]
    public void AKilledEnemyLeavesAResourceThatThePlayerPicksUp_AndTheControllerDropsThem()
    {
        LevelManager rLevel = Play.Game();
        // The clam two units right of the player dies within 2.5 s and is destroyed, leaving one
        // resource.
        var rClam = Play.Enemy<EnemyClam>(-3.0f, 0.0f);
        Play.Run("wait 2.5");
        Assert.False(rClam);
        var rResource = Play.Find<baseResource>();
        // Clicking the resource sends the player to collect it; half a second later the currency
        // is 110, 10 over the starting 100, and the list is empty.
        Assert.Contains("resources 1", Play.Click(rResource.transform.position));
        Assert.Contains("currency 110 |", Play.Run("wait 0.5"));
        Assert.Empty(rLevel.m_aListResources);

        // The resources command drops three at once, each at x 10.
        Play.Run("resources 3");
        Assert.Equal(3, rLevel.m_aListResources.Count);
        Assert.All(rLevel.m_aListResources, r => Play.Near(10.0f, r.transform.position.x));

        // A second hit in the frame the clam dies leaves no second resource.
        var rTwice = Play.Enemy<EnemyClam>(5.0f, 4.0f);
        // Worked: two 30-point hits on a 30-health clam in one frame; the first kills it, and the
        // resource count goes from 3 to 4, not 5.
        rTwice.VTakeDamage(null, 30.0f);
        rTwice.VTakeDamage(null, 30.0f);
        Play.Run("wait 0.02");
        Assert.Equal(4, rLevel.m_aListResources.Count);
    }

    [Fact]
    public void AClickInTheDeploymentAreaOrNoMansLandWalksThePlayerThere()
    {
        Play.Game();
        var rSprite = Play.Player.GetComponent<SpriteRenderer>();
        // Moving right to (1, -1) flips the sprite, moving back left to (-7, 2) unflips it, and
        // arriving clears the moving flag.
        Assert.Contains("player (1.0, -1.0)", Play.Run("click 1 -1", "wait 1"));
        Assert.True(rSprite.flipX);
        Assert.Contains("player (-7.0, 2.0)", Play.Run("click -7 2", "wait 1"));
        Assert.False(rSprite.flipX);
        Assert.False(Play.Player.GetComponent<Animator>().GetBool("moving"));
        // The enemy area, and the strip between it and no man's land, are not walked to.
        Assert.Contains("player (-7.0, 2.0)", Play.Run("click 8 0", "wait 1"));
        Assert.Contains("player (-7.0, 2.0)", Play.Run("click 4 0", "wait 1"));
    }

    [Fact]
    public void ThePlayerStrikesTheNearestEnemy_IsHurt_AndDiesOnce()
    {
        Play.Game();
        // The near clam is 1 unit from the player and the far one about 1.4; both start equal, yet
        // one frame after spawning the near one already reads 20 against 30, and within a second
        // it loses another 10 while the far one is untouched.
        var rNear = Play.Enemy<EnemyClam>(-4.0f, 0.0f);
        var rFar = Play.Enemy<EnemyClam>(-5.0f, 1.4f);
        Assert.Equal((20.0f, 30.0f), (rNear.m_fEnemyHealth, rFar.m_fEnemyHealth));
        Play.Run("wait 1");
        Assert.Equal((10.0f, 30.0f), (rNear.m_fEnemyHealth, rFar.m_fEnemyHealth));
        Assert.Contains("player hit", Play.Played);

        // A 1000-point hit kills the player; its health then stays fixed and the death clip plays
        // only once over the following frames.
        Play.Player.VTakeDamage(null, 1000.0f);
        float fHealth = Play.Player.GetHealth();
        Play.Run("wait 2");
        Assert.Equal(fHealth, Play.Player.GetHealth());
        Assert.True(Play.Player.GetComponent<Animator>().GetBool("death"));
        Assert.Single(Play.Played, "player death");
    }

    [Fact]
    public void TheShopHoldsOneControlATower_AndADragPlacesTheTowerAndChargesIt()
    {
        Play.Game();
        // Drag 0 placing a cannon and drag 3 a spike tower match the controls' order here.
        Assert.Equal(new[] { "CannonTower", "CatapultTower", "NetTower", "SpikeTower" },
            Object.FindObjectsOfType<UIControlTower>().Select(c => c.m_prefabTargetTower.name));
        // The cannon costs 40, taking the currency from 100 to 60; it lands at the drop point, and
        // the ghost holder is gone.
        Assert.Contains("currency 60 | player (-5.0, 0.0) health 100 | areas shown | enemies 0 towers 1", Play.Run("drag 0 -6 1"));
        var rTower = Play.Find<CannonTower>();
        Assert.Equal((-6.0f, 1.0f), (rTower.transform.position.x, rTower.transform.position.y));
        Assert.False(Play.Find<UIControlTowerHolder>());
    }

    [Fact]
    public void TheCannonFiresOnItsTimerDuringAWave_TheShotIsPushedHurtsAndExpires()
    {
        LevelManager rLevel = Play.Game();
        // Outside a wave the cannon doesn't fire, even after 2 s.
        Play.Run("drag 0 -6 1", "wait 2");
        Assert.False(Play.Find<CannonProjectile>());

        // A wave with no enemies of its own.
        rLevel.m_eCurrentLevelState = LevelManager.ELevelState.ElevelState_Attacking;
        // Forcing the state to Attacking starts the timer firing: the first shot exists within 1.1
        // s and the tower's attack flag is set.
        Play.Run("wait 1.1");
        var rBall = Play.Find<CannonProjectile>();
        Assert.True(Play.Find<CannonTower>().GetComponent<Animator>().GetBool("attack"));
        float fX0 = rBall.transform.position.x;
        Play.Run("wait 0.2");
        float fX1 = rBall.transform.position.x;
        Play.Run("wait 0.2");
        // It keeps its launch speed.
        Play.Near(fX1 - fX0, rBall.transform.position.x - fX1);
        Assert.True(fX1 > fX0);
        // Past the first shot and close enough beside the shots' line to be hurt.
        Play.Run("wait 0.3");
        // The cannon at (-6, 1) fires along y 1; the clam is 1.2 above that line at x -3 and is
        // held in place.
        var rClam = Play.Enemy<EnemyClam>(-3.0f, 2.2f);
        rClam.m_iEnemySpeed = 0;
        Play.Run("wait 1.3");
        // The second shot hurt the clam once and is gone; the third is on its way.
        Assert.Equal(25.0f, rClam.m_fEnemyHealth);
        Assert.Contains("projectiles 2", Program.Status());
        Assert.True(rBall);
        Play.Run("wait 1");
        Assert.False(rBall);
    }

    [Fact]
    public void TheCatapultLobsAShotThatHurtsOneEnemyWhereItLands()
    {
        LevelManager rLevel = Play.Game();
        // The catapult stands at (-6, 0), so its shot comes down near (-3, 0).
        Play.Run("drag 1 -6 0");
        // Both lie within 3 units of where the shot comes down, 3 units right of the tower, and away
        // from its path.
        var rNear = Play.Enemy<EnemyClam>(-1.5f, -1.5f);
        var rFar = Play.Enemy<EnemyClam>(-2.5f, 2.8f);
        rNear.m_iEnemySpeed = rFar.m_iEnemySpeed = 0;
        rLevel.m_eCurrentLevelState = LevelManager.ELevelState.ElevelState_Attacking;
        Play.Run("wait 1.4");
        var rShot = Play.Find<CatapultProjectile>();
        // At 1.4 s the shot is still in the air, above y 1 and left of x -1.
        Assert.True(rShot.transform.position.x < -1.0f && rShot.transform.position.y > 1.0f);
        Play.Run("wait 1");
        Assert.False(rShot);
        Assert.Equal((10.0f, 30.0f), (rNear.m_fEnemyHealth, rFar.m_fEnemyHealth));
    }

    [Fact]
    public void TheNetSlowsEnemiesWithinReach_UntilTheSlowdownTimeIsOver()
    {
        Play.Game();
        // The player stands aside, out of the clam's detection range.
        Play.Run("click -8 -4.5", "wait 1", "drag 2 -5 0");
        var rClam = Play.Enemy<EnemyClam>(-1.0f, 0.0f);
        Play.Run("wait 1");
        // Within the net's reach from x -3.5 on, at 30% of its speed 4, rounded down.
        Assert.Equal(1, rClam.m_iEnemySpeed);
        // Worked: from x -1 the clam covers 2.5 units at speed 4 in 0.625 s to reach -3.5, then
        // 0.375 s at speed 1 brings it to about -3.9.
        Play.Near(-3.9f, rClam.transform.position.x, 0.1f);
        Play.Run("wait 3");
        // The slowdown holds for over 3.7 s while the clam walks past x -6.5, and then the speed
        // returns to 4.
        Assert.True(rClam.transform.position.x < -6.5f);
        Assert.Equal(1, rClam.m_iEnemySpeed);
        Play.Run("wait 0.7");
        Assert.Equal(4, rClam.m_iEnemySpeed);
    }

    [Fact]
    public void TheSpikeHurtsAnEnemyStandingOnItEveryFifthOfASecond()
    {
        Play.Game();
        Play.Run("drag 3 -9 -3");
        // The crab is held on the spike at (-9, -3) with 1000 health; the range 940 to 960 fits
        // about five hits of 10 in one second.
        var rCrab = Play.Enemy<EnemyCrab>(-9.0f, -3.0f);
        rCrab.m_iEnemySpeed = 0;
        rCrab.m_fEnemyHealth = 1000.0f;
        Play.Run("wait 1");
        Assert.InRange(rCrab.m_fEnemyHealth, 940.0f, 960.0f);
    }

    [Fact]
    public void EnemiesStrikeRangedTowers_AndATowerAtZeroHealthLeavesTheLists()
    {
        LevelManager rLevel = Play.Game();
        // Cannon at (-6, 2) and spike at (-8, -3); the clam at (-6, 5) is 3 above the cannon and
        // farther from the player.
        Play.Run("drag 0 -6 2", "drag 3 -8 -3");
        var rClam = Play.Enemy<EnemyClam>(-6.0f, 5.0f);
        rClam.m_iEnemyDamage = 25;
        // One 25-point strike within 0.7 s takes the cannon to 25, and a second one within the
        // next second destroys it and removes it from the ranged list.
        Play.Run("wait 0.7");
        Assert.Equal(25.0f, Play.Find<CannonTower>().GetHealth());
        Assert.Equal(100.0f, Play.Player.GetHealth());
        Play.Run("wait 1");
        Assert.False(Play.Find<CannonTower>());
        Assert.Empty(rLevel.m_aListRangedTowers);

        // Spike towers sit in the static list; 50 damage removes this one from the list and from
        // the tower count.
        Play.Find<SpikeTower>().VTakeDamage(null, 50.0f);
        Assert.Contains("towers 0", Play.Run("wait 0.1"));
        Assert.Empty(rLevel.m_aListStaticTowers);
    }

    [Fact]
    public void ThePanelButtonSlidesThePanelAndShowsOrHidesTheAreas_AndTheCurrencyShows()
    {
        Play.Game();
        Transform rPanel = Play.Find<UIDeploymentController>().transform;
        // Each press toggles the areas and slides the panel, to x -300 with the areas shown and
        // back to 0 with them hidden.
        Assert.Contains("areas shown", Play.Run("panel"));
        Assert.Equal(-300.0f, rPanel.localPosition.x);
        Assert.Contains("areas hidden", Play.Run("panel"));
        Assert.Equal(0.0f, rPanel.localPosition.x);
        Assert.Contains("areas shown", Play.Run("panel"));
        Play.Run("drag 0 -6 1");
        // The currency text follows the charge: 100 less 40 for the cannon.
        Assert.Equal("60", Play.Find<UIDeploymentController>().m_currencyText.text);
    }

    [Fact]
    public void TheAudioManagerPlaysEachClipOnItsNextSource_FromTheSecondOn()
    {
        Play.Game();
        var rAudio = Play.Find<AudioManager>();
        // Three one-sample clips, played in order.
        AudioClip[] aClips = new[] { "a", "b", "c" }.Select(s => AudioClip.Create(s, 1, 1, 44100, false)).ToArray();
        foreach (AudioClip rClip in aClips)
            rAudio.PlayAudio(rClip);
        AudioSource[] aSources = rAudio.gameObject.GetComponents<AudioSource>();
        // Worked: the clips go to the sources from index 1 on, a to 1, b to 2 and c back to 1, so
        // source 0 holds nothing.
        Assert.Null(aSources[0].clip);
        Assert.Same(aClips[2], aSources[1].clip);
        Assert.Same(aClips[1], aSources[2].clip);
        Assert.True(aSources[1].isPlaying && aSources[2].isPlaying);
    }

    [Fact]
    public void TheMenuButtonsLoadTheScenes_AndExitQuits()
    {
        // Returning to the menu from the game destroys the game's LevelManager.
        Program.Start();
        Assert.Equal("MainMenu", Program.Status());
        Assert.Equal("CreditMenu", Program.Run("credits"));
        Assert.StartsWith("Game | Deploying", Program.Run("game"));
        var rLevel = Play.Find<LevelManager>();
        Assert.Equal("MainMenu", Program.Run("menu"));
        Assert.False(rLevel);

        // Exit is observed through the Application.quitting event, and the handler is removed
        // before the assert.
        bool bQuit = false;
        Action quit = () => bQuit = true;
        Application.quitting += quit;
        Program.Run("exit");
        Application.quitting -= quit;
        Assert.True(bQuit);
    }
}
