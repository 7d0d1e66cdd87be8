using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the game, played through the example's scenes.</summary>
public class JobTests : Game
{
    static T[] all<T>() where T : Component
    {
        return Engine.objects.Select(o => o.GetComponent<T>()).Where(c => c).ToArray();
    }

    static ObjectSpawner spawner { get { return all<ObjectSpawner>()[0]; } }

    [Fact]
    public void NewRunStartsOnALateClickOnly()
    {
        Title();
        Host.Wait(0.3f);
        Host.Click();
        Assert.Equal("Title", Engine.scene);
        GOD.ps.gold = 7;
        GOD.ps.floor = 4;
        int[,] oldMap = GOD.GET_MAP();
        ClickOnToOverworld();
        Assert.Equal(0, GOD.ps.gold);
        Assert.Equal(1, GOD.ps.floor);
        Assert.NotSame(oldMap, GOD.GET_MAP());
    }

    [Fact]
    public void FloorsAreWalledAndReachableAndGodStaysOne()
    {
        Title();
        GOD god = GOD.INSTANCE;
        for (int seed = 0; seed < 20; seed++)
        {
            Random.InitState(seed);
            MapCreator.rooms.Clear();
            MapCreator.doors.Clear();
            int[,] map = MapCreator.newMap();
            Assert.Equal(GOD.MAP_Y, map.GetLength(0));
            Assert.Equal(GOD.MAP_X, map.GetLength(1));
            int[,] counts = ShortestPath.getShortArray(map, GOD.START_X, GOD.START_Y, 0, 0);
            for (int y = 0; y < GOD.MAP_Y; y++)
                for (int x = 0; x < GOD.MAP_X; x++)
                {
                    if (x == 0 || y == 0 || x == GOD.MAP_X - 1 || y == GOD.MAP_Y - 1) Assert.Equal(2, map[y, x]);
                    else if (map[y, x] == 0) Assert.True(counts[y, x] >= 0, "floor cell " + x + "," + y + " is cut off");
                }
        }
        SceneManager.LoadScene("Title");
        Host.Wait(0.1f);
        Assert.Same(god, GOD.INSTANCE);
        Assert.Single(all<GOD>());
    }

    [Fact]
    public void TilesLoadAroundThePlayerAndQHidesOne()
    {
        Overworld();
        TileSpawner tiles = all<TileSpawner>()[0];
        Assert.True(tiles.tiles.ContainsKey(new KeyValuePair<int, int>(GOD.START_X + 17, GOD.START_Y + 10)));
        Assert.False(tiles.tiles.ContainsKey(new KeyValuePair<int, int>(GOD.START_X + 18, GOD.START_Y)));
        player.transform.position = Tile(GOD.START_X + 20, GOD.START_Y + 12);
        Host.Wait(0.3f);
        Assert.True(tiles.tiles.ContainsKey(new KeyValuePair<int, int>(GOD.MAP_X - 1, GOD.START_Y + 12)));
        Assert.False(tiles.tiles.ContainsKey(new KeyValuePair<int, int>(0, 0)));

        Input.mousePosition = Host.ToScreen(Tile(GOD.START_X + 21, GOD.START_Y + 12));
        Host.Wait(Host.Frame);
        Host.Key(KeyCode.Q);
        Assert.False(tiles.tiles[new KeyValuePair<int, int>(GOD.START_X + 21, GOD.START_Y + 12)].activeSelf);
    }

    [Fact]
    public void ViewFollowsWithinTheMapAndScalesWithTheScreen()
    {
        Overworld();
        Transform camera = all<CameraFollow>()[0].transform;
        player.transform.position = Tile(-20, -20);
        Host.Wait(0.1f);
        Vector3 low = camera.position;
        Assert.True(low.x > 0.9f && low.y > 0.7f, "camera at " + low);
        player.transform.position = Tile(GOD.MAP_X + 20, GOD.MAP_Y + 20);
        Host.Wait(0.1f);
        Assert.True(camera.position.x < (float)GOD.MAP_X / GOD.TILES_PER_UNIT - 1);
        EnemyBehavior hit = Place(spawner.enemyPrefabs[0], player.transform.position).GetComponent<EnemyBehavior>();
        Host.Wait(Host.Frame);
        Vector3 still = camera.position;
        hit.hurt(1);
        Host.Wait(0.1f);
        Assert.NotEqual(still.x, camera.position.x);

        Assert.Equal(3, ScreenScale.PIXEL_SCALE);
        Screen.height = 900;
        Host.Wait(Host.Frame * 2);
        Screen.height = 600;
        Assert.Equal(4, ScreenScale.PIXEL_SCALE);
        Assert.Equal(4, all<CanvasScaler>()[0].scaleFactor);

        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2);
        Host.Wait(Host.Frame);
        Vector2 loc = ScreenScale.SCREEN_LOC, bounds = ScreenScale.SCREEN_BOUNDS;
        Assert.True(ScreenScale.ON_SCREEN(new Vector3(loc.x + bounds.x, loc.y - bounds.y, 5)));
        Assert.False(ScreenScale.ON_SCREEN(new Vector3(loc.x + bounds.x + 0.01f, loc.y, 0)));
        Assert.Equal(ScreenScale.SCREEN_LOC.x, ScreenScale.WORLD_MOUSE.x, 3);
        Vector3 hud = all<GUISNAP>()[0].transform.position;
        Assert.Equal(ScreenScale.SCREEN_LOC.y + bounds.y, hud.y, 2);
    }

    [Fact]
    public void SpawningPutsEnemiesOnceAndTheExitOrBossInTheLastRoom()
    {
        Overworld();
        int[,] map = GOD.GET_MAP();
        int cells = 0;
        for (int y = GOD.START_Y - 7; y <= GOD.START_Y + 7; y++)
            for (int x = GOD.START_X - 10; x <= GOD.START_X + 10; x++)
                if (x >= 0 && y >= 0 && map[y, x] == 1) cells++;
        Assert.True(cells > 0);
        Assert.Equal(cells, all<EnemyBehavior>().Length);
        Host.Wait(0.5f);
        Assert.Equal(cells, all<EnemyBehavior>().Length);

        MapCreator.Room last = MapCreator.rooms[MapCreator.rooms.Count - 1];
        Vector3 middle = Tile(last.x + last.width / 2, last.y + last.height / 2);
        player.transform.position = middle + new Vector3(0.4f, 0, 0);
        Host.Wait(0.2f);
        LevelExit exit = Assert.Single(all<LevelExit>());
        Assert.Equal(middle.x, exit.transform.position.x, 3);
        Assert.Empty(all<BigBoss>());

        Overworld();
        GOD.ps.floor = spawner.bossFloor;
        last = MapCreator.rooms[MapCreator.rooms.Count - 1];
        player.transform.position = Tile(last.x + last.width / 2 + 4, last.y + last.height / 2);
        Host.Wait(0.2f);
        Assert.Single(all<BigBoss>());
        Assert.Empty(all<LevelExit>());
    }

    [Fact]
    public void AClickOnTheGroundWalksThereAroundWallsAndAWallMovesNobody()
    {
        Overworld();
        int[,] map = GOD.GET_MAP();
        MapCreator.Door door = MapCreator.doors[0];
        MapCreator.Room first = MapCreator.rooms[0];
        int tx = door.x + (door.x < first.x ? -1 : door.x >= first.x + first.width ? 1 : 0);
        int ty = door.y + (door.y < first.y ? -1 : door.y >= first.y + first.height ? 1 : 0);
        Assert.Equal(0, map[ty, tx]);
        ClickAt(Tile(tx, ty));
        Selector selector = all<Selector>()[0];
        Assert.True(selector.active);
        bool throughDoor = false;
        Assert.True(WaitFor(() =>
        {
            Vector3 p = player.transform.position;
            throughDoor |= (int)Mathf.Round(p.x * 8) == door.x && (int)Mathf.Round(p.y * 8) == door.y;
            return !selector.active;
        }, 10));
        Assert.True(throughDoor);
        Assert.Equal(tx, (int)Mathf.Round(player.transform.position.x * 8));
        Assert.Equal(ty, (int)Mathf.Round(player.transform.position.y * 8));

        Overworld();
        Vector3 start = player.transform.position;
        ClickAt(Tile(first.x - 1, first.y));
        Host.Wait(1);
        Assert.Equal(start, player.transform.position);
    }

    [Fact]
    public void AClickedEnemyIsKilledAndDropsLoot()
    {
        Overworld();
        GameObject enemy = Place(spawner.enemyPrefabs[0], Tile(GOD.START_X + 2, GOD.START_Y));
        Host.Wait(Host.Frame);
        ClickAt(enemy.transform.position);
        Assert.Same(enemy.transform, player.target);
        EnemyBehavior behavior = enemy.GetComponent<EnemyBehavior>();
        Assert.True(WaitFor(() => behavior.state == EnemyBehavior.EnemyState.DEAD, 10));
        Assert.Equal(1, GOD.ps.kills);
        Assert.Equal(10, GOD.ps.exp);
        Assert.Empty(all<ItemPickup>());
        Host.Wait(1.6f);
        Assert.Single(all<ItemPickup>());
        Assert.Null(player.target);
    }

    [Fact]
    public void EnemiesHitRecoilFromABlockAndBreak()
    {
        Overworld();
        GOD.ps.maxHealth = GOD.ps.health = 10000;
        EnemyBehavior enemy = Place(spawner.enemyPrefabs[0], player.transform.position + new Vector3(0.05f, 0, 0)).GetComponent<EnemyBehavior>();
        Assert.True(WaitFor(() => GOD.ps.health < 10000, 5));

        Input.Press(1);
        float stamina = GOD.ps.stamina;
        Assert.True(WaitFor(() =>
        {
            if (enemy.state == EnemyBehavior.EnemyState.RECOIL) return true;
            stamina = GOD.ps.stamina;
            return false;
        }, 5));
        Input.Release(1);
        Assert.Equal(PlayerBehavior.PlayerState.BLOCK, player.state);
        Assert.True(stamina - GOD.ps.stamina >= 15);

        DervishAI dervish = Place(spawner.enemyPrefabs[1], player.transform.position + new Vector3(0, 0.05f, 0)).GetComponent<DervishAI>();
        float health = GOD.ps.health;
        Assert.True(WaitFor(() => dervish.state == EnemyBehavior.EnemyState.ATTACK, 5));
        Assert.Equal("recoil", dervish.GetComponent<Animator>().lastTrigger);
        Assert.True(WaitFor(() => GOD.ps.health < health, 1));

        Breakable crate = Place(spawner.enemyPrefabs[2], Tile(GOD.START_X, GOD.START_Y + 2)).GetComponent<Breakable>();
        Host.Wait(Host.Frame);
        GOD.ps.stamina = 50;
        crate.hurt(1);
        Assert.Equal(70, GOD.ps.stamina, 3);
    }

    [Fact]
    public void BossCastsShowsItsBarAndDropsTheKey()
    {
        Overworld();
        GOD.ps.maxHealth = GOD.ps.health = 10000;
        GOD.ps.floor = spawner.bossFloor;
        // A boss that starts before the player is there finds it once it comes.
        GameObject hero = player.gameObject;
        hero.SetActive(false);
        BigBoss boss = Place(spawner.bossPrefab, hero.transform.position + new Vector3(0.3f, 0, 0)).GetComponent<BigBoss>();
        Host.Wait(0.1f);
        hero.SetActive(true);
        Assert.True(WaitFor(() => all<EnergyBall>().Length > 0, 20));
        Assert.Equal(8, all<EnergyBall>().Length);

        Image bar = all<BossHealth>().First(b => !b.background).GetComponent<Image>();
        Assert.True(bar.enabled);
        boss.health = 10;
        Host.Wait(3);
        Assert.Equal(10f / 15, all<BossHealth>().First(b => !b.background).GetComponent<RectTransform>().localScale.x, 3);

        boss.hurt(100);
        Host.Wait(1.6f);
        Assert.True(all<ItemPickup>().Single().exitItem);
    }

    [Fact]
    public void EnergyBallsHurtThePlayerAndBurstOnAWall()
    {
        Overworld();
        GameObject wall = all<TileSpawner>()[0].tiles[new KeyValuePair<int, int>(2, GOD.START_Y)];
        Transform from = new GameObject("caster").transform;
        from.position = Tile(GOD.START_X - 1, GOD.START_Y);
        GOD.createEball(new Vector2(-1, 0), from);
        EnergyBall ball = all<EnergyBall>().Single();
        GOD.createEball(new Vector2(1, 0), from);
        Host.Wait(Host.Frame);
        Assert.InRange(100 - GOD.ps.health, 20, 29);
        Assert.Single(all<EnergyBall>());
        Assert.True(WaitFor(() => ball.GetComponent<Animator>().lastTrigger == "explode", 2));
        Assert.True(ball);
        Host.Wait(0.8f);
        Assert.False(ball);
        Assert.True(wall);
    }

    [Fact]
    public void DefenseStandsAgainstPhysicalHitsAndNoHealthEndsTheRun()
    {
        Overworld();
        player.hurt(30, true);
        Assert.Equal(100 - 30 + GOD.ps.getDefense(), GOD.ps.health);
        player.hurt(30, false);
        Assert.Equal(100 - 60 + GOD.ps.getDefense(), GOD.ps.health);
        player.hurt(100, false);
        Assert.Equal(PlayerBehavior.PlayerState.DEAD, player.state);
        Assert.True(WaitFor(() => Engine.scene == "GameOver", 3));
    }

    [Fact]
    public void LootAddsGoldAndTheKeyEndsTheGame()
    {
        Overworld();
        Place(GOD.INSTANCE.lootTable[1], player.transform.position);
        Host.Wait(0.6f);
        Assert.Equal(5, GOD.ps.gold);
        Assert.Empty(all<ItemPickup>());
        Place(GOD.INSTANCE.keyItems[0], player.transform.position);
        Assert.True(WaitFor(() => Engine.scene == "GameEnd", 1));
        ClickOnToOverworld();
        Assert.Equal(0, GOD.ps.gold);
    }

    [Fact]
    public void TheExitShowsTheStatsAndGoesOnToANewFloor()
    {
        Overworld();
        int[,] map = GOD.GET_MAP();
        Place(spawner.exitPrefab, player.transform.position);
        Host.Wait(Host.Frame * 2);
        Assert.Equal("StatScreen", Engine.scene);
        PlayerStats ps = GOD.ps;
        string[] lines = all<Text>()[0].text.Split('\n');
        Assert.Equal(new[] { "2", "1", "0", "50", "" + ps.getAttack(), "" + ps.getDefense(), "0", "0" }, lines);
        ClickOnToOverworld();
        Assert.Equal(2, GOD.ps.floor);
        Assert.NotSame(map, GOD.GET_MAP());
    }

    [Fact]
    public void ExperienceRaisesLevelsAndTheBarsFollow()
    {
        Overworld();
        PlayerStats ps = GOD.ps;
        int attack = ps.getAttack(), defense = ps.getDefense();
        ps.AddEXP(60);
        Assert.Equal(2, ps.level);
        Assert.Equal(10, ps.exp);
        Assert.True(ps.getAttack() > attack && ps.getDefense() > defense);
        ps.AddEXP(ps.nextLevel - ps.exp + ps.nextLevel + 25 + 5);
        Assert.Equal(4, ps.level);
        Assert.Equal(5, ps.exp);

        ps.health = 50;
        ps.stamina = 0;
        Host.Wait(3);
        Assert.Equal(0.5f, all<HealthScale>()[0].GetComponent<RectTransform>().localScale.x, 3);
        Assert.Equal(ps.stamScale(), all<StamScale>()[0].GetComponent<RectTransform>().localScale.x, 3);
        Assert.True(ps.stamScale() > 0.25f);
        Assert.Equal(5f / ps.nextLevel, all<ExpScaleUI>()[0].GetComponent<RectTransform>().localScale.x, 3);
    }

    [Fact]
    public void ChangeSkinSwapsOnlyMatchingSprites()
    {
        Overworld();
        Sprite skin = Resources.LoadAll<Sprite>("skins/hero").First(s => s.name == "player");
        SpriteRenderer[] renderers = player.GetComponentsInChildren<SpriteRenderer>();
        Assert.Same(skin, renderers[0].sprite);
        Assert.Equal("sword", renderers[1].sprite.name);
    }
}
