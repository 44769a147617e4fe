// What the scene files would hold: each scene's objects, built when the scene loads, with the
// Inspector values set as a scene file sets them (private [SerializeField] fields by reflection).
// No art: clips and sprites are named placeholders.
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// MainMenu reads this when the menu scene is built; Game sets it before the first load.
    /// </summary>
    public static string channel = "OTHER";

    static Scenes()
    {
        // Index 0 is the menu, index N is Normal level N.
        Host.buildList = new[] { "Main menu" }.Concat(Enumerable.Range(1, 120).Select(n => "Level " + n)).ToArray();
        // Each load builds its scene here while loading is set, so the objects wake together
        // afterwards. "Level 7" gives mode "Level" (Trim drops the space) and number 7, and
        // "Grenade12-2" gives Grenade and 12 with the suffix ignored. Any other name, the menu's
        // included, builds the main menu.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            var level = Regex.Match(scene.name, @"^(Level |GoodPeople|Grenade|AvoidPlayer|Task)(\d+)(-\d)?$");
            if (level.Success)
            {
                Level(level.Groups[1].Value.Trim(), int.Parse(level.Groups[2].Value));
            }
            else
            {
                MainMenu();
            }
        };
    }

    /// <summary>
    /// Every object gets a RectTransform. The position is set after parenting, so x and y are
    /// relative to the parent. An object made inactive while a scene loads gets no OnDisable, since
    /// SetActive skips Activate during loading.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Writes a field by its exact name on the object's own type, public or not. A private field
    /// declared on a base class is not found this way, so GetField gives null and SetValue throws.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static AudioClip[] Clips(params string[] names) { return names.Select(n => new AudioClip { name = n }).ToArray(); }

    static void MainMenu()
    {
        Make("Main Camera").AddComponent<Camera>();
        Make("StrengthFG").AddComponent<Image>();
        Make("StrengthNum").AddComponent<Text>();
        Make("StrengthTime").AddComponent<Text>();
        // The channel and a back-button cooldown of 2 are written straight into public fields
        // before any script wakes.
        var sdk = Make("SDKManager").AddComponent<SDKManager>();
        sdk.channel = channel;
        sdk.backButtonCooldown = 2;
        Make("StrengthManager").AddComponent<StrengthManager>();
        var soundtrack = Make("Soundtrack");
        soundtrack.AddComponent<AudioSource>();
        soundtrack.AddComponent<Soundtrack>();
        Make("Settings").AddComponent<Settings>().audioMixer = new AudioMixer { name = "Mixer" };

        var menu = Make("Menu");
        // One toggle is made for each setting, named Music and SFX, and each holds its own On and
        // Off children.
        foreach (var setting in new[] { "Music", "SFX" })
        {
            var button = Make(setting, menu).AddComponent<UISettingButton>();
            Set(button, "settingName", setting);
            Set(button, "on", Make("On", button.gameObject));
            Set(button, "off", Make("Off", button.gameObject));
        }
        var manager = Make("UIMenuManager").AddComponent<UIMenuManager>();
        manager.menuPanel = menu;
        manager.modeBlocks = new[] { "GoodPeopleLock", "GrenadeLock", "AvoidPlayerLock", "TaskLock" }.Select(n => Make(n, menu)).ToArray();
        // Normal gets 120 levels, or 8 pages; each other mode gets 30, or 2 pages.
        manager.normalChaptersPanel = Chapters("NormalChapters", 120);
        manager.goodPeopleChaptersPanel = Chapters("GoodPeopleChapters", 30);
        manager.grenadeChaptersPanel = Chapters("GrenadeChapters", 30);
        manager.avoidPlayerChaptersPanel = Chapters("AvoidPlayerChapters", 30);
        manager.taskChaptersPanel = Chapters("TaskChapters", 30);
        manager.AddStrengthPanel = Make("AddStrength", active: false);
        manager.AddStrengthPanel.AddComponent<AddStrength>();
        Make("LevelLoader").AddComponent<LevelLoader>();
    }

    // A mode's panel: pages of 15 level buttons that UIChapters scrolls.
    static GameObject Chapters(string name, int levels)
    {
        var panel = Make(name, active: false);
        var scroll = Make("UIChapters", panel).AddComponent<UIChapters>();
        var list = Make("ChapterList", panel);
        scroll.chapterList = (RectTransform)list.transform;
        scroll.chapters = Enumerable.Range(0, levels / 15).Select(page =>
        {
            var chapter = Make("Chapter" + (page + 1), list);
            chapter.AddComponent<Chapter>().beginWithLevel = page * 15 + 1;
            for (int i = 0; i < 15; i++)
            {
                var button = Make("LevelButton" + (page * 15 + i + 1), chapter, i % 5 * 200, -(i / 5) * 200);
                var unlocked = Make("Unlocked", button);
                var levelButton = button.AddComponent<LevelButton>();
                Set(levelButton, "unlocked", unlocked);
                Set(levelButton, "stars", Enumerable.Range(1, 3).Select(s => Make("Star" + s, unlocked, active: false)).ToArray());
                Set(levelButton, "locked", Make("Locked", button));
                Set(levelButton, "levelText", Make("Number", button).AddComponent<Text>());
            }
            return (RectTransform)chapter.transform;
        }).ToArray();
        return panel;
    }

    static void Level(string mode, int levelID)
    {
        Make("Main Camera").AddComponent<Camera>();
        var gameManager = Make("GameManager").AddComponent<GameManager>();
        gameManager.levelID = levelID;
        // Task levels get difficulty 5; all others get 2, Normal ("Level") included.
        gameManager.dificulty = mode == "Task" ? 5 : 2;

        var ui = Make("UIManager").AddComponent<UIManager>();
        ui.HUDPanel = Make("HUD");
        var bar = Make("UIBulletBar", ui.HUDPanel).AddComponent<UIBulletBar>();
        // The icon prefabs stay out of the scene, so only copies made from them take part in it.
        Set(bar, "bulletUIPrefab", Host.Prefab("BulletIcon", typeof(Image)));
        Set(bar, "goldenBulletUIPrefab", Host.Prefab("BulletIcon gold", typeof(Image)));
        ui.winPanel = Make("WinPanel", active: false);
        ui.winText = Make("WinText", ui.winPanel).AddComponent<Text>();
        ui.stars = Enumerable.Range(1, 3).Select(s => Make("Star" + s, ui.winPanel, active: false)).ToArray();
        ui.lostPanel = Make("LostPanel", active: false);
        ui.TaskNextPanel = Make("TaskNextPanel", active: false);
        ui.taskNextLevelText = Make("TaskNextLevelText", ui.TaskNextPanel).AddComponent<Text>();
        ui.NewModeLock = Make("NewModeLock", active: false);
        ui.NewModeImg = Make("NewModeImg", ui.NewModeLock).AddComponent<Image>();
        ui.NewModeBgs = new[] { "GoodPeople", "Grenade", "AvoidPlayer", "Task" }.Select(n => new Sprite { name = n + "Mode" }).ToArray();
        ui.AddStrengthPanel = Make("AddStrength", active: false);
        ui.AddStrengthPanel.AddComponent<AddStrength>();
        Make("LevelLoader").AddComponent<LevelLoader>();

        // The player: the arm turns at the shoulder, the fire point sits on it.
        bool grenades = mode == "Grenade";
        // Grenade levels put the player under EsentialsGrenade instead of Esentials and give it
        // the grenade prefab in place of the bullet.
        var player = Make("Player", Make(grenades ? "EsentialsGrenade" : "Esentials"));
        var arm = Make("Arm", player, 0, 1);
        var aimingLine = Make("Aiming Line", arm, active: false);
        // The aiming line starts hidden. Its second point at x 1 is what look reports as length 1.
        aimingLine.AddComponent<LineRenderer>().SetPosition(1, new Vector3(1, 0, 1));
        var aim = player.AddComponent<PlayerAim>();
        Set(aim, "rightArm", arm.transform);
        // The fire point sits 2 units along the arm, and the arm sits 1 unit above the player.
        Set(aim, "firePoint", Make("FirePoint", arm, 2).transform);
        Set(aim, "lineRenederer", aimingLine);
        Set(aim, "bulletPrefab", grenades ? GrenadePrefab() : BulletPrefab());
        var playerByHit = player.AddComponent<PlayerByHit>();
        // The ragdoll's joints are written straight into the component's field through out. Player
        // parts are solid colliders, while enemy and good-person parts are triggers.
        playerByHit.bodyParts = Ragdoll(player, "Player", 0, 1, false, out playerByHit.hingeJoints2D);
        playerByHit.deathScream = Clips("PlayerScream");

        var enemy = Make("Enemy", null, 10, 5);
        var enemyByHit = enemy.AddComponent<EnableRagdollByHit>();
        enemyByHit.bodyParts = Ragdoll(enemy, "Enemy", 0, 0, true, out enemyByHit.hingeJoints2D);
        enemyByHit.deathScream = Clips("EnemyScream");
        // Only GoodPeople levels add a good person, placed below the enemy.
        if (mode == "GoodPeople")
        {
            var goodPerson = Make("GoodPerson", null, 10, -3);
            var goodPeopleByHit = goodPerson.AddComponent<GoodPeopleByHit>();
            goodPeopleByHit.bodyParts = Ragdoll(goodPerson, "GoodPeople", 0, 0, true, out goodPeopleByHit.hingeJoints2D);
            goodPeopleByHit.deathScream = Clips("GoodPersonScream");
        }

        Make("Wall", null, 14, 1).AddComponent<CircleCollider2D>().radius = 1.5f;
        var crate = Prop("Crate", 11, -2).AddComponent<DestroyByImpact>();
        crate.destroyEffect = Effect("Splinters", 1);
        // The lid is a separate root at the crate's top, not a child of it; the barrel has no
        // children to destroy. The barrel's effect also gets an Explosion script.
        crate.childrenToDestroy = new[] { Make("CrateLid", null, 11, -1.4f) };
        var barrel = Prop("Barrel", 8, 8).AddComponent<DestroyByImpact>();
        barrel.destroyEffect = Effect("Explosion", 2);
        barrel.childrenToDestroy = new GameObject[0];
        barrel.destroyEffect.AddComponent<Explosion>();
        var box = Prop("Box", 3, -4);
        box.AddComponent<AudioSource>();
        box.AddComponent<SoundInImpact>().sounds = new AudioClip { name = "BoxHit" };
        box.AddComponent<MoveBody>();
    }

    // A figure's head and body: bodies with colliders, a BodyPart each with its blood, a joint at the neck.
    static BodyPart[] Ragdoll(GameObject figure, string tag, float x, float y, bool triggers, out HingeJoint2D[] joints)
    {
        figure.AddComponent<AudioSource>();
        var parts = new[] { ("Body", 0f, 0.5f), ("Head", 1f, 0.4f) }.Select(p =>
        {
            var part = Prop(figure.name + p.Item1, x, y + p.Item2, p.Item3, figure);
            part.tag = tag;
            part.GetComponent<CircleCollider2D>().isTrigger = triggers;
            var bodyPart = part.AddComponent<BodyPart>();
            bodyPart.blood = Make("Blood", part, active: false);
            return bodyPart;
        }).ToArray();
        joints = new[] { parts[1].gameObject.AddComponent<HingeJoint2D>() };
        return parts;
    }

    /// <summary>
    /// A physics object: a Rigidbody2D and a circle collider of radius 0.5 unless another radius is
    /// given.
    /// </summary>
    static GameObject Prop(string name, float x, float y, float radius = 0.5f, GameObject parent = null)
    {
        var go = Make(name, parent, x, y);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<CircleCollider2D>().radius = radius;
        return go;
    }

    /// <summary>
    /// The DestroyOverTime gets the lifetime. As a prefab, the effect sits outside the scene and
    /// gets no messages itself.
    /// </summary>
    static GameObject Effect(string name, float lifeTime)
    {
        var effect = Host.Prefab(name);
        effect.AddComponent<DestroyOverTime>().lifeTime = lifeTime;
        return effect;
    }

    static GameObject BulletPrefab()
    {
        var prefab = Host.Prefab("Bullet", typeof(Rigidbody2D), typeof(AudioSource));
        prefab.tag = TagDefinition.BulletTag;
        prefab.AddComponent<CircleCollider2D>().radius = 0.1f;
        var bullet = prefab.AddComponent<Bullet>();
        bullet.speed = 20;
        bullet.shootSound = new AudioClip { name = "Shot" };
        bullet.reflectSound = Clips("Ricochet");
        return prefab;
    }

    static GameObject GrenadePrefab()
    {
        var prefab = Host.Prefab("Grenade", typeof(Rigidbody2D));
        prefab.AddComponent<CircleCollider2D>().radius = 0.2f;
        prefab.AddComponent<Grenade>().destroyEffect = Effect("GrenadeExplosion", 1);
        // The effect is fetched back through GetComponent so that ExplosionGrenade goes on the
        // same prefab the grenade points at.
        prefab.GetComponent<Grenade>().destroyEffect.AddComponent<ExplosionGrenade>();
        return prefab;
    }
}
