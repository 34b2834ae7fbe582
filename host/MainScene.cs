/*
 * Builds the game level's objects and wires them into Controller_MainGame. MainScene lays out the
 * camera, scrolling background, boundary and controller, then calls the factory methods below for
 * every prefab that the controller and the player spawn. Each factory makes a GameObject with Obj,
 * attaches scripts through Add so blank assets fill their unset fields, sizes a collider with Box,
 * and returns what Engine.Prefab gives for the root. Prefabs are built before whatever takes them:
 * explosions first, then shots, then the ships and bosses that fire them. One explosion pair made
 * at the start is passed to every hazard, enemy, enemy shot and boss.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The game scene: the controller, the player, the background, and every prefab the level spawns.</summary>
public static partial class Scenes
{
    static void MainScene()
    {
        // Placed 10 above the plane at z 5 and pitched 90° about x, so it looks straight down on
        // the x–z plane where play happens.
        GameObject camera = Obj("Main Camera", "MainCamera", null, new Vector3(0, 10, 5));
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        camera.AddComponent<Camera>();
        SwipeMotion swipe = Add<SwipeMotion>(camera);
        swipe.minSwipeDistX = swipe.minSwipeDistY = 50;

        // The level scrolls it toward the player from z 10 to -20, then it wraps; the tile above it fills the view meanwhile.
        GameObject background = Obj("Background", null, null, new Vector3(0, -10, -20));
        Add<Renderer>(background);
        BackGroundScroller scroller = Add<BackGroundScroller>(background);
        scroller.tileSizeZ = 30;
        // The tile's offset is read from tileSizeZ, so the two tiles stay end to end, 30 apart,
        // even if the size changes.
        Add<Renderer>(Obj("Background_Tile", null, background.transform, new Vector3(0, 0, scroller.tileSizeZ)));

        // The camera's view (z -5..15) with a small margin, stretched out to the spawn points and the bosses' guns.
        GameObject boundary = Obj("Boundary", "Boundary", null, new Vector3(0, 0, 13));
        // A depth of 36.4 about z 13 spans z -5.2 to 31.2, and a width of 17 spans x -8.5 to 8.5,
        // so the spawn value of x 6, z 16 set below lies inside it. As a trigger it detects
        // overlaps without pushing anything.
        Box(boundary, new Vector3(17, 20, 36.4f), true);
        Add<Done_DestroyByBoundary>(boundary);

        LazyLoad lazy = Add<LazyLoad>(Obj("LazyLoad"));
        // The child is created under the LazyLoad object and handed to that script through GO.
        lazy.GO = Obj("LazyLoadChild", null, lazy.transform);

        // Made once and passed to every hazard, enemy, enemy shot and boss below, so all of them
        // share these two explosion prefabs.
        GameObject explosion = Explosion("explosion"), playerExplosion = Explosion("playerExplosion");
        // The player's basic shot moves at +20, the opposite sign to the enemy shots' -10 and -4;
        // it also becomes weapon 0 of the player.
        GameObject bolt = Shot("Bolt", "Bolt", 20f);
        GameObject enemyBolt = EnemyBolt(explosion, playerExplosion);

        Controller_Player player = PlayerShip(bolt, explosion);

        Controller_MainGame game = Add<Controller_MainGame>(Obj("GameController", "GameController"));
        // The level's music plays from the start, as its playOnAwake says.
        Add<AudioSource>(game.gameObject).Play();
        game.spawnValues = new Vector3(6, 0, 16);
        game.hazardCount = 4;
        game.spawnWait = 0.5f;
        game.startWait = 0.5f;
        game.waveWait = 1f;
        game.nextLevelWait = 2f;
        // The Game Over buttons sit fontSize * 8 pixels below its screen point.
        GameObject gameOverText = Obj("GameOverText", null, null, new Vector3(0, 0, 2));
        game.gameOverText = Add<GUIText>(gameOverText);
        // Seven images, one for each entry of player.weapons; Placeholders<T> names them
        // weaponImages_0 to weaponImages_6.
        game.weaponImages = Placeholders<Texture2D>("weaponImages", 7);
        game.powerupImages = Placeholders<Texture2D>("powerupImages", 1);

        // Only Asteroid_3 passes true and gets ORIG_Done_DestroyByContact. Asteroid_Large gets a
        // 2-unit box and 20 points; the others get a 1-unit box and 10 points.
        game.hazardObjects = new[]
        {
            Hazard("Asteroid_1", "Asteroid", explosion, playerExplosion, false),
            Hazard("Asteroid_2", "Asteroid", explosion, playerExplosion, false),
            Hazard("Asteroid_3", "Asteroid", explosion, playerExplosion, true),
            Hazard("Asteroid_Large", "Asteroid_Large", explosion, playerExplosion, false)
        };

        // One missile prefab and one big shot at -4; the enemy ships use them, and all three
        // bosses also take this same missile.
        GameObject missile = Missile(explosion, playerExplosion);
        GameObject bigShot = BigShot(explosion, playerExplosion, -4f);
        // The kind index, 0 to 3, picks each ship's movement and weapon: Enemy_Ship_3 fires
        // missiles and Enemy_Ship_4 the big shot.
        game.enemyShips = new[]
        {
            EnemyShip("Enemy_Ship_1", enemyBolt, explosion, playerExplosion, 0),
            EnemyShip("Enemy_Ship_2", enemyBolt, explosion, playerExplosion, 1),
            EnemyShip("Enemy_Ship_3", missile, explosion, playerExplosion, 2),
            EnemyShip("Enemy_Ship_4", bigShot, explosion, playerExplosion, 3)
        };

        // A massive asteroid and three squadrons; each squadron prefab carries three ships of its
        // own.
        game.specialObjects = new[]
        {
            MassiveAsteroid(explosion, playerExplosion),
            Squadron("LeftSquadron", enemyBolt, explosion, playerExplosion),
            Squadron("RightSquadron", enemyBolt, explosion, playerExplosion),
            Squadron("MiddleSquadron", enemyBolt, explosion, playerExplosion)
        };

        // The weapon power-up is turned toward the player when it spawns; the bomb falls straight down.
        GameObject weaponPowerup = Pickup("Powerup_Weapon", "Powerup_Weapon", 3f);
        Add<DestroyByContact_PowerUp>(weaponPowerup);
        GameObject bombPickup = Pickup("Powerup_Bomb", "Powerup_Bomb", -3f);
        Add<DestroyByContact_Bomb>(bombPickup);
        // Index 1 holds null; only indexes 0 and 2 hold prefabs.
        game.powerups = new[] { weaponPowerup, null, bombPickup };

        // A null owner makes the laser an Enemy_Bolt-tagged projectile, unlike the player's
        // projectiles, which carry the ship as owner.
        GameObject laser = Projectile("Laser", null);
        GameObject[] bossTypes =
        {
            Boss1(enemyBolt, missile, explosion, playerExplosion),
            Boss2(enemyBolt, missile, laser, explosion, playerExplosion),
            Boss3(enemyBolt, missile, BigShot(explosion, playerExplosion, 4f), explosion, playerExplosion)
        };
        // The nine slots cycle through the three boss prefabs by i % 3. Slots 0, 3 and 6 get
        // Boss_1; slots 1, 4 and 7 get Boss_2; slots 2, 5 and 8 get Boss_3. Each slot holds the
        // same prefab reference, not a copy.
        game.bosses = new GameObject[9];
        for (int i = 0; i < game.bosses.Length; i++)
            game.bosses[i] = bossTypes[i % bossTypes.Length];
    }

    /// <summary>
    /// Builds the Player object directly in the scene, not as a prefab, and returns its controller
    /// with weapons, bomb, muzzles and explosions set.
    /// </summary>
    static Controller_Player PlayerShip(GameObject bolt, GameObject explosion)
    {
        GameObject ship = Obj("Player", "Player");
        Controller_Player player = Add<Controller_Player>(ship);
        // The script stops the ship when the finger lifts; drag stops it after a push, and the mass keeps a push short.
        Rigidbody body = Add<Rigidbody>(ship);
        body.mass = 20f;
        body.drag = 10f;
        Box(ship, new Vector3(1, 1, 1), true);
        Add<AudioSource>(ship);
        player.speed = 0.5f;
        player.tilt = 4f;
        // The limits x -6..6 and z -4..8 lie inside the Boundary trigger's x -8.5..8.5 and z
        // -5.2..31.2.
        player.boundary = new Done_Boundary { xMin = -6, xMax = 6, zMin = -4, zMax = 8 };
        // Five muzzles fan out from the nose: the centre one at z 1.2, an inner pair at x ±0.5, z
        // 1, and an outer pair at x ±1, z 0.8.
        player.shotSpawn = Obj("ShotSpawn", null, ship.transform, new Vector3(0, 0, 1.2f)).transform;
        player.shotSpawnLeft = Obj("ShotSpawnLeft", null, ship.transform, new Vector3(-0.5f, 0, 1)).transform;
        player.shotSpawnRight = Obj("ShotSpawnRight", null, ship.transform, new Vector3(0.5f, 0, 1)).transform;
        player.shotSpawnFarLeft = Obj("ShotSpawnFarLeft", null, ship.transform, new Vector3(-1, 0, 0.8f)).transform;
        player.shotSpawnFarRight = Obj("ShotSpawnFarRight", null, ship.transform, new Vector3(1, 0, 0.8f)).transform;
        Obj("DirectionCube", null, ship.transform, new Vector3(0, 0, 20));
        Obj("BossDirectionCube", null, ship.transform, new Vector3(0, 0, -2));
        player.explosion = explosion;
        // Big asteroids and bosses get their own explosion prefabs, separate from the shared one.
        player.bigAsteroidExplosion = Explosion("bigAsteroidExplosion");
        player.bossExplosion = Explosion("bossExplosion");
        player.fireRate = 0.25f;

        // In the Weapons order: normal, large, piercing, heatseeker, target_seeker, iSeek, then the boomerang.
        GameObject boomerang = Obj("Boomerang", "Bolt");
        Add<Missile_Mover_Player>(boomerang).speed = 10f;
        Box(boomerang, new Vector3(0.3f, 0.3f, 0.3f), true);
        // Index 0 is the same bolt prefab that MainScene made; indexes 1 to 5 each get an
        // OwnerScript pointing at this ship.
        player.weapons = new[]
        {
            bolt, Projectile("Projectile_Large", ship), Projectile("Projectile_Piercing", ship), Projectile("Projectile_Heatseeker", ship),
            Projectile("Projectile_TargetSeeker", ship), Projectile("Projectile_iSeek", ship), Engine.Prefab(boomerang)
        };

        GameObject bomb = Obj("Bomb");
        Done_Mover_Rotator rotator = Add<Done_Mover_Rotator>(bomb);
        rotator.speed = 4f;
        rotator.rotateSpeed = 300f;
        rotator.bombExplosion = Explosion("bombExplosion");
        Add<Rigidbody>(bomb);
        Add<AudioSource>(bomb);
        player.bomb = Engine.Prefab(bomb);
        return player;
    }

    /// <summary>An effect projectile of the player's (or, without an owner, the boss's laser).</summary>
    static GameObject Projectile(string name, GameObject owner)
    {
        // A null owner selects the Enemy_Bolt tag, so the laser counts as an enemy shot; with an
        // owner the tag is Projectile.
        GameObject g = Obj(name, owner == null ? "Enemy_Bolt" : "Projectile");
        Add<EffectSettings>(g);
        Add<OwnerScript>(g).Owner = owner;
        // Unlike the other shots, this box is not a trigger.
        Box(g, new Vector3(0.2f, 0.2f, 0.2f), false);
        return Engine.Prefab(g);
    }

    /// <summary>A hazard's mover: the level speeds it up from its startSpeed.</summary>
    static void Mover(GameObject g, float speed)
    {
        Done_Mover mover = Add<Done_Mover>(g);
        mover.speed = mover.startSpeed = speed;
    }

    /// <summary>
    /// A straight-flying shot with a rigidbody and a box 0.6 long in z. It is used for the player's
    /// bolt at speed 20 and for the enemy small shot at speed 8.
    /// </summary>
    static GameObject Shot(string name, string tag, float speed)
    {
        GameObject g = Obj(name, tag);
        Add<Done_Mover>(g).speed = speed;
        Add<Rigidbody>(g);
        Box(g, new Vector3(0.2f, 0.2f, 0.6f), true);
        return Engine.Prefab(g);
    }

    static GameObject EnemyBolt(GameObject explosion, GameObject playerExplosion)
    {
        GameObject g = Obj("Enemy_Bolt", "Enemy_Bolt");
        // Uses Done_Mover_Bolts rather than Done_Mover. Score 0 in Hurts means shooting this bolt
        // down is worth nothing.
        Add<Done_Mover_Bolts>(g).speed = -10f;
        Add<Rigidbody>(g);
        Box(g, new Vector3(0.2f, 0.2f, 0.6f), true);
        Hurts(g, explosion, playerExplosion, 0);
        return Engine.Prefab(g);
    }

    /// <summary>
    /// The enemy missile, shared by Enemy_Ship_3 and all three bosses.
    /// </summary>
    static GameObject Missile(GameObject explosion, GameObject playerExplosion)
    {
        GameObject g = Obj("Enemy_Missile", "Enemy_Bolt");
        Done_Mover_Missile mover = Add<Done_Mover_Missile>(g);
        mover.speed = 5f;
        mover.turn = 2f;
        Add<Rigidbody>(g);
        Box(g, new Vector3(0.3f, 0.3f, 0.6f), true);
        Hurts(g, explosion, playerExplosion, 0);
        return Engine.Prefab(g);
    }

    /// <summary>Boss_3 fires it turned round, so its copy flies forward; Enemy_Ship_4's flies backward.</summary>
    static GameObject BigShot(GameObject explosion, GameObject playerExplosion, float speed)
    {
        GameObject g = Obj("Enemy_Big_Shot", "Enemy_Bolt");
        Done_Mover_Big_Enemy_Shot shot = Add<Done_Mover_Big_Enemy_Shot>(g);
        shot.speed = speed;
        shot.secondsUntillDestroy = 1.5f;
        // Each BigShot call builds its own small-shot prefab at speed 8, so the two big shots
        // don't share one.
        GameObject small = Shot("Enemy_Small_Shot", "Enemy_Bolt", 8f);
        Hurts(small, explosion, playerExplosion, 0);
        shot.shot = small;
        Add<Rigidbody>(g);
        Box(g, new Vector3(0.6f, 0.6f, 0.6f), true);
        return Engine.Prefab(g);
    }

    /// <summary>What a DestroyByContact_Enemy does: a bolt removes it, touching the player costs a hit.</summary>
    static void Hurts(GameObject g, GameObject explosion, GameObject playerExplosion, int score)
    {
        // The score is 0 for enemy shots, 10 or 20 for asteroids and 20 for ships.
        DestroyByContact_Enemy contact = Add<DestroyByContact_Enemy>(g);
        contact.explosion = explosion;
        contact.playerExplosion = playerExplosion;
        contact.scoreValue = score;
    }

    static GameObject Hazard(string name, string tag, GameObject explosion, GameObject playerExplosion, bool original)
    {
        GameObject g = Obj(name, tag);
        Mover(g, -5f);
        Add<Rigidbody>(g);
        // Only the Asteroid_Large tag gets the 2-unit box; any other tag gets a 1-unit box.
        Box(g, tag == "Asteroid_Large" ? new Vector3(2, 2, 2) : new Vector3(1, 1, 1), true);
        if (original)
        {
            // Wired by hand with the same fields that Hurts sets, but always worth 10 points
            // whatever the tag.
            ORIG_Done_DestroyByContact contact = Add<ORIG_Done_DestroyByContact>(g);
            contact.explosion = explosion;
            contact.playerExplosion = playerExplosion;
            contact.scoreValue = 10;
        }
        else
            Hurts(g, explosion, playerExplosion, tag == "Asteroid_Large" ? 20 : 10);
        return Engine.Prefab(g);
    }

    /// <summary>Kinds 0 and 2 fly straight, 1 along its curve; 0 and 1 fire bolts, 2 missiles, 3 the big shot.</summary>
    static GameObject EnemyShip(string name, GameObject shot, GameObject explosion, GameObject playerExplosion, int kind)
    {
        GameObject g = Obj(name, "Enemy_Ship");
        // Kind 1 moves by EvasiveCurveManeuver and gets no Done_Mover; every other kind gets a
        // Done_Mover at -4.
        if (kind == 1)
            Add<EvasiveCurveManeuver>(g);
        else
            Mover(g, -4f);
        Add<Rigidbody>(g);
        Box(g, new Vector3(1, 1, 1), true);
        Add<AudioSource>(g);
        Hurts(g, explosion, playerExplosion, 20);
        if (kind == 1)
        {
            Done_WeaponController_Enemy_2 weapon = Add<Done_WeaponController_Enemy_2>(g);
            weapon.shot = shot;
            // Three muzzles side by side at x -0.5, 0 and 0.5, one unit toward -z.
            weapon.shotSpawnA = Obj("ShotSpawnA", null, g.transform, new Vector3(-0.5f, 0, -1)).transform;
            weapon.shotSpawnB = Obj("ShotSpawnB", null, g.transform, new Vector3(0, 0, -1)).transform;
            weapon.shotSpawnC = Obj("ShotSpawnC", null, g.transform, new Vector3(0.5f, 0, -1)).transform;
            weapon.fireRate = 1.5f;
            weapon.delay = 0.5f;
        }
        else
            Weapon(g, shot, 1.5f);
        return Engine.Prefab(g);
    }

    static void Weapon(GameObject g, GameObject shot, float fireRate)
    {
        Done_WeaponController weapon = Add<Done_WeaponController>(g);
        weapon.shot = shot;
        // One muzzle at z -1 with a delay of 0.5. The single-gun enemy ships use it at fireRate
        // 1.5, and each squadron ship uses it at 2.
        weapon.shotSpawn = Obj("ShotSpawn", null, g.transform, new Vector3(0, 0, -1)).transform;
        weapon.fireRate = fireRate;
        weapon.delay = 0.5f;
    }

    static GameObject MassiveAsteroid(GameObject explosion, GameObject playerExplosion)
    {
        // The mover and rigidbody sit on the parent, while the collider, contact script and health
        // bar sit on the Asteroid_Massive child. Hits therefore land on the child while the parent
        // carries it.
        GameObject parent = Obj("Asteroid_Massive_Parent");
        Mover(parent, -2f);
        Add<Rigidbody>(parent);
        GameObject rock = Obj("Asteroid_Massive", "Asteroid_Massive", parent.transform);
        Box(rock, new Vector3(3, 3, 3), true);
        DestroyByContact_Asteroid_Massive contact = Add<DestroyByContact_Asteroid_Massive>(rock);
        contact.explosion = explosion;
        contact.playerExplosion = playerExplosion;
        contact.scoreValue = 50;
        contact.healthBar = HealthBar(rock);
        return Engine.Prefab(parent);
    }

    static Slider HealthBar(GameObject owner)
    {
        // The bar is a child 2 units along its owner's local z, so it moves with the owner; each
        // caller stores the returned Slider in its contact script.
        GameObject bar = Obj("HealthBar", null, owner.transform, new Vector3(0, 0, 2));
        Add<HealthBarOrient>(bar);
        return Add<Slider>(bar);
    }

    static GameObject Squadron(string name, GameObject shot, GameObject explosion, GameObject playerExplosion)
    {
        GameObject squadron = Obj(name);
        // One FollowCurveMover on the parent moves all three ships; the child ships get no
        // Rigidbody or mover of their own.
        Add<FollowCurveMover>(squadron);
        for (int i = 0; i < 3; i++)
        {
            // x = 2i - 2 places the ships at -2, 0 and 2. The middle one (i = 1) sits one unit
            // ahead, at z 1.
            GameObject ship = Obj("Enemy_Ship", "Enemy_Ship", squadron.transform, new Vector3(2 * i - 2, 0, i == 1 ? 1 : 0));
            Box(ship, new Vector3(1, 1, 1), true);
            Add<AudioSource>(ship);
            Hurts(ship, explosion, playerExplosion, 20);
            // Squadron ships use fireRate 2, against 1.5 for the lone ships.
            Weapon(ship, shot, 2f);
        }
        return Engine.Prefab(squadron);
    }

    static GameObject Pickup(string name, string tag, float speed)
    {
        GameObject g = Obj(name, tag);
        Mover(g, speed);
        Add<Rigidbody>(g);
        Add<AudioSource>(g);
        Box(g, new Vector3(1, 1, 1), true);
        return Engine.Prefab(g);
    }

    /// <summary>
    /// Returns the object unfinished, not as a prefab: Boss1, Boss2 and Boss3 add a weapon and
    /// movement before calling Engine.Prefab themselves. Every boss is worth 100 and gets a health
    /// bar.
    /// </summary>
    static GameObject BossBody(string name, GameObject explosion, GameObject playerExplosion)
    {
        GameObject g = Obj(name, "Enemy_Boss");
        Add<Rigidbody>(g);
        Box(g, new Vector3(4, 1, 2), true);
        Add<AudioSource>(g);
        DestroyByContact_Boss contact = Add<DestroyByContact_Boss>(g);
        contact.explosion = explosion;
        contact.playerExplosion = playerExplosion;
        contact.scoreValue = 100;
        contact.healthBar = HealthBar(g);
        return g;
    }

    /// <summary>A boss's weapon, whatever its type: shots, missiles, rates, and a gun at each named spawn point along its front.</summary>
    static T BossWeapon<T>(GameObject boss, GameObject shot, GameObject missile, float fireRate, params string[] guns) where T : Component, new()
    {
        // Fields are set by name through reflection, so one method serves all three boss
        // controllers. Type.GetField returns null for a missing public field, and SetValue on that
        // null then throws. T must therefore declare shot, missile, fireRate, delay, and
        // "shotSpawn" plus each gun name passed in.
        T weapon = Add<T>(boss);
        Action<string, object> set = (field, value) => typeof(T).GetField(field).SetValue(weapon, value);
        set("shot", shot);
        set("missile", missile);
        set("fireRate", fireRate);
        set("delay", 1f);
        // A gun's x is its index here minus 2: Left -2, InnerLeft -1, Middle 0, InnerRight 1 and
        // Right 2, all at z -1.5. Boss_2 and Boss_3, with Left, Middle and Right, get guns at x
        // -2, 0 and 2.
        string[] places = { "Left", "InnerLeft", "Middle", "InnerRight", "Right" };
        foreach (string gun in guns)
            set("shotSpawn" + gun, Obj("ShotSpawn" + gun, null, boss.transform, new Vector3(Array.IndexOf(places, gun) - 2, 0, -1.5f)).transform);
        return weapon;
    }

    static GameObject Boss1(GameObject shot, GameObject missile, GameObject explosion, GameObject playerExplosion)
    {
        GameObject g = BossBody("Boss_1", explosion, playerExplosion);
        // Boss_1 uses all five gun positions.
        BossWeapon<WeaponController_Boss_1>(g, shot, missile, 1.5f, "Left", "InnerLeft", "Middle", "InnerRight", "Right");
        Add<Done_Mover_Boss>(g).speed = -2f;
        return Engine.Prefab(g);
    }

    static GameObject Boss2(GameObject shot, GameObject missile, GameObject laser, GameObject explosion, GameObject playerExplosion)
    {
        GameObject g = BossBody("Boss_2", explosion, playerExplosion);
        WeaponController_Boss_2 weapon = BossWeapon<WeaponController_Boss_2>(g, shot, missile, 2f, "Left", "Middle", "Right");
        // Only Boss_2 gets the laser and its own hit and player explosions.
        weapon.laser = laser;
        weapon.hitExplosion = explosion;
        weapon.playerExplosion = playerExplosion;
        Done_EvasiveManeuver_Boss maneuver = Add<Done_EvasiveManeuver_Boss>(g);
        // Boss_2 moves inside x -5..5 and z 8..16 by this maneuver script, instead of
        // Done_Mover_Boss.
        maneuver.boundary = new Done_Boundary { xMin = -5, xMax = 5, zMin = 8, zMax = 16 };
        maneuver.tilt = 1f;
        maneuver.dodge = 3f;
        maneuver.smoothing = 5f;
        maneuver.startWait = new Vector2(0.5f, 1f);
        maneuver.maneuverTime = new Vector2(1f, 2f);
        maneuver.maneuverWait = new Vector2(1f, 2f);
        maneuver.currentSpeed = -1f;
        return Engine.Prefab(g);
    }

    /// <summary>The big-shot boss, behind a shield that absorbs the player's projectiles.</summary>
    static GameObject Boss3(GameObject shot, GameObject missile, GameObject bigShot, GameObject explosion, GameObject playerExplosion)
    {
        GameObject g = BossBody("Boss_3", explosion, playerExplosion);
        // Its big shot is a fresh BigShot at +4 built inline, not the shared one at -4.
        BossWeapon<WeaponController_Boss_3>(g, shot, missile, 1.5f, "Left", "Middle", "Right").bigShot = bigShot;
        Add<Done_Mover_Boss>(g).speed = -2f;

        GameObject shield = Obj("Shield", null, g.transform);
        // At 6 by 2 by 4 and centred on the boss, the shield box encloses the 4 by 1 by 2 body,
        // and as a non-trigger it is a solid collider.
        Box(shield, new Vector3(6, 2, 4), false);
        ShieldEffectScript effect = Add<ShieldEffectScript>(shield);
        effect.AnimatedTexture.name = "ParticleShield";
        effect.FramesPerSecond = 30;
        effect.XFrames = effect.YFrames = 2;
        effect.GenericEffect_Sphere = ShieldHit("GenericEffect_Sphere");
        effect.GenericEffect_Plane = ShieldHit("GenericEffect_Plane");
        return Engine.Prefab(g);
    }

    static GameObject ShieldHit(string name)
    {
        GameObject g = Obj(name);
        // The AnimateEffectScript sits on a child named Effect, not on the prefab root.
        Add<AnimateEffectScript>(Obj("Effect", null, g.transform));
        return Engine.Prefab(g);
    }

    static Collider Box(GameObject g, Vector3 size, bool trigger)
    {
        // Added directly rather than through Add, so the collider gets no placeholders. Every
        // caller passes true for trigger except Projectile and Boss3's shield.
        Collider c = g.AddComponent<Collider>();
        c.size = size;
        c.isTrigger = trigger;
        return c;
    }
}
