using System.Reflection;
using Cinemachine;
using Pathfinding;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

/// <summary>
/// The scenes the engine would load, by build index, built from the project's own classes and wired
/// as the scene files would wire them, with the inspector's values. There is no art.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes.Clear();
        Engine.Scenes.AddRange(new Action[] { Menu, () => Level(false), () => Level(false), () => Level(true) });
    }

    static void Menu()
    {
        var menu = new GameObject("Menu");
        menu.AddComponent<MainMenu>();
        menu.AddComponent<SettingsMenu>().audioMixer = new AudioMixer("volume");

        var sample = new GameObject("Dropdown").AddComponent<DropdownSample>();
        Set(sample, "text", new GameObject("DropdownText").AddComponent<TextMeshProUGUI>());
        Set(sample, "dropdownWithoutPlaceholder", new GameObject("DropdownWithoutPlaceholder").AddComponent<TMP_Dropdown>());
        var withPlaceholder = new GameObject("DropdownWithPlaceholder").AddComponent<TMP_Dropdown>();
        withPlaceholder.value = -1;
        Set(sample, "dropdownWithPlaceholder", withPlaceholder);
    }

    /// <summary>
    /// The tutorial and the level (and, with the boss, the final scene): a room from x -6 to 10 and y -6
    /// to 6. The player starts at the centre; a skeleton waits east, an archer south-west, two chests
    /// north, and the door (or the boss) south-east.
    /// </summary>
    static void Level(bool final)
    {
        var fireball = Projectile<FireBall>("Fireball");
        var arrow = Projectile<Arrow>("Arrow");
        arrow.GetComponent<Arrow>().timeOfLife = 8;

        var player = Body("Player", 0, 0, "Player", 0.4f, 0.6f, 0);
        player.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        var controller = player.AddComponent<PlayerController>();
        controller.speedBuff = 2;
        controller.hpFlask = 1;
        controller.mpFlask = 1;
        controller.attackPoint = Child(player, "PlayerAttackPoint", 0.5f);
        Shooter(player, fireball);
        player.AddComponent<Light2D>();
        player.AddComponent<ResizeLamp>();
        var animator = player.GetComponent<Animator>();
        animator.AddState("FastAttack", 0.4f, ("FastAttackEvent", 0, 0.2f));
        animator.AddState("SlowAttack", 0.6f, ("SlowAttackEvent", 0, 0.4f));
        animator.AddState("Roll", 0.5f, ("RollEvent", 1, 0), ("RollEvent", 0, 0.5f));
        animator.AddState("Hurt", 0.3f, ("HitEvent", 0, 0.3f));

        var hud = new GameObject("HUD");
        controller.healthBar = Bar<HealthBar>("HealthBar", hud);
        controller.magicBar = Bar<MagicBar>("MagicBar", hud);
        controller.staminaBar = Bar<StaminaBar>("StaminaBar", hud);
        controller.cooldownBar = Bar<CooldownBar>("CooldownBar", hud);
        var stats = new GameObject("Stats").AddComponent<StatsScore>();
        stats.transform.parent = hud.transform;
        stats.scoreText = Label("StatsText", hud);
        stats.lvlText = Label("LevelText", hud);
        stats.expText = Label("ExpText", hud);
        var flasks = Label("FlaskText", hud);
        flasks.gameObject.AddComponent<ItemScore>().scoreText = flasks;
        var notice = Label("NoticeText", hud);
        notice.gameObject.AddComponent<Notice>().scoreText = notice;
        var timer = Label("TimerText", hud);
        timer.gameObject.AddComponent<Timer>().timerText = timer;

        var pause = new GameObject("PauseMenu").AddComponent<PauseMenu>();
        pause.player = controller;
        pause.isFinal = final;
        pause.menuHUD = new[] { hud };
        pause.pauseMenuUI = Panel("PausePanel", "Paused: Resume, Menu, Quit").gameObject;
        pause.statsMenu = Panel("StatsPanel", "Stats").gameObject;
        pause.dieImage = Panel("DieMenu", "You died: Respawn, Menu, Quit");
        pause.dieMenu = pause.dieImage.gameObject;
        pause.endImage = Panel("FinishMenu", "Victory: Menu, Quit");
        pause.finishMenu = pause.endImage.gameObject;

        var camera = new GameObject("Camera");
        camera.AddComponent<CinemachineVirtualCamera>().AddCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        camera.AddComponent<CameraShake>();

        Wall("WallWest", -6.5f, 0, 1, 14);
        Wall("WallEast", 10.5f, 0, 1, 14);
        Wall("WallNorth", 2, 6.5f, 18, 1);
        Wall("WallSouth", 2, -6.5f, 18, 1);

        var skeleton = Enemy<EnemyAI>("Skeleton", 6, 0, "Enemy", 0.5f, 3, 0.6f, 0.7f);
        skeleton.GetComponent<Animator>().AddState("Attack1", 0.6f, ("Attack", 0, 0.3f));
        skeleton.GetComponent<Animator>().AddState("Attack2", 0.8f, ("Attack", 0, 0.5f));

        var archer = Enemy<ArcherAI>("Archer", -4, -3, "Enemy", 0.5f, 4, 4, 0.5f);
        archer.GetComponent<Animator>().AddState("Attack", 0.8f, ("AttackArcher", 0, 0.4f));
        archer.GetComponent<ArcherAI>().speed = 2000;
        Shooter(archer, arrow);

        Chest("ChestWest", 0, 4);
        Chest("ChestEast", 3, 4);

        if (final)
        {
            var boss = Enemy<BossAI>("Boss", 3, -4, "Boss", 0.8f, 3, 0.8f, 0.9f);
            boss.GetComponent<Enemy>().maxHelth = 120;
            var bossAnimator = boss.GetComponent<Animator>();
            for (int i = 1; i <= 4; i++)
            {
                bossAnimator.AddState("Attack" + i, 0.9f + 0.1f * i, ("Attack", 0, 0.5f));
            }
            bossAnimator.AddState("Block", 0.4f);
            var bossBar = Bar<HealthBar>("BossHealthBar", hud);
            bossBar.gameObject.AddComponent<BossHealthBar>().healthBar = bossBar;
        }
        else
        {
            var door = new GameObject("Door");
            door.transform.position = new Vector3(3, -4, 0);
            door.AddComponent<BoxCollider2D>().isTrigger = true;
            door.AddComponent<Animator>();
            var doorController = door.AddComponent<DoorController>();
            doorController.image = Panel("DarkMode", null);
            doorController.darkMode = doorController.image.gameObject;
        }
    }

    static GameObject Body(string name, float x, float y, string tag, float width, float height, float drag)
    {
        var body = new GameObject(name) { tag = tag };
        body.transform.position = new Vector3(x, y, 0);
        body.AddComponent<Rigidbody2D>().drag = drag;
        body.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        body.AddComponent<Animator>();
        return body;
    }

    static GameObject Enemy<T>(string name, float x, float y, string tag, float size, float checkRadius, float attackRadius, float nextPointDist) where T : EnemyAI, new()
    {
        var enemy = Body(name, x, y, tag, size, size, 10);
        enemy.AddComponent<Seeker>();
        enemy.AddComponent<Enemy>().attackPoint = Child(enemy, name + "AttackPoint", 0.5f);
        var ai = enemy.AddComponent<T>();
        ai.speed = 400;
        ai.checkRadius = checkRadius;
        ai.attackRadius = attackRadius;
        ai.nextPointDist = nextPointDist;
        enemy.GetComponent<Animator>().AddState("Hurt", 0.3f, ("SetHurt", 1, 0), ("SetHurt", 0, 0.3f));
        return enemy;
    }

    static GameObject Projectile<T>(string name) where T : MonoBehaviour, new()
    {
        var projectile = GameObject.Prefab(name);
        projectile.AddComponent<Rigidbody2D>();
        var collider = projectile.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(0.3f, 0.1f);
        collider.isTrigger = true;
        projectile.AddComponent<T>();
        return projectile;
    }

    static void Shooter(GameObject shooter, GameObject projectile)
    {
        var shoot = shooter.AddComponent<Shoot>();
        shoot.projectile = projectile;
        shoot.spanwPos = shooter.transform;
        shoot.offsetX = 0.5f;
    }

    static Transform Child(GameObject parent, string name, float x)
    {
        var child = new GameObject(name).transform;
        child.parent = parent.transform;
        child.localPosition = new Vector3(x, 0, 0);
        return child;
    }

    static void Wall(string name, float x, float y, float width, float height)
    {
        var wall = new GameObject(name) { tag = "Wall" };
        wall.transform.position = new Vector3(x, y, 0);
        wall.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    static void Chest(string name, float x, float y)
    {
        var chest = new GameObject(name) { tag = "Chest" };
        chest.transform.position = new Vector3(x, y, 0);
        var zone = chest.AddComponent<BoxCollider2D>();
        zone.size = new Vector2(1.2f, 1.2f);
        zone.isTrigger = true;
        chest.AddComponent<Animator>();
        var trigger = chest.AddComponent<Chest>();
        trigger.Interaction = KeyCode.E;
        trigger.ActionTrigger = new UnityEvent();
        trigger.ActionTrigger.AddListener(chest.AddComponent<ChestController>().Open);
    }

    static T Bar<T>(string name, GameObject hud) where T : MonoBehaviour, new()
    {
        var bar = new GameObject(name);
        bar.transform.parent = hud.transform;
        var script = bar.AddComponent<T>();
        Set(script, "slider", bar.AddComponent<Slider>());
        Set(script, "fill", bar.AddComponent<Image>());
        Set(script, "gradient", new Gradient(Color.red, new Color(0, 1, 0, 1)));
        return script;
    }

    static Text Label(string name, GameObject hud)
    {
        var label = new GameObject(name);
        label.transform.parent = hud.transform;
        return label.AddComponent<Text>();
    }

    /// <summary>A hidden panel with a black image at alpha 0, for fading in, and its label.</summary>
    static Image Panel(string name, string text)
    {
        var panel = new GameObject(name);
        panel.SetActive(false);
        if (text != null)
        {
            panel.AddComponent<Text>().text = text;
        }
        var image = panel.AddComponent<Image>();
        image.color = new Color(0, 0, 0, 0);
        return image;
    }

    /// <summary>Sets a field as the inspector would, private serialized ones included; a missing field is skipped.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(target, value);
}
