/*
 * Builds each scene from code: Register gives EngineHost one build action per scene name, and
 * every load runs that action afresh, so each load gets new objects and scripts. Objects are
 * created in a set order, and scripts later get Awake and each Update in that same order. Each
 * script's needed references are assigned first, and EngineHost.Placeholders then fills only the
 * fields still null. Objects passed to EngineHost.Prefab leave the scene and act only as templates
 * for Instantiate. Everything set while a scene builds, such as positions and hidden objects,
 * becomes the starting state and prints nothing.
 */
using UnityEngine;

/// <summary>
/// The scene table: what the game's scene files would hold, built from code. Every reference field left unset gets a
/// blank placeholder named after the field.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        EngineHost.Register("Advisory", () =>
        {
            // FPSLimit is created first in every scene that has objects, so its script wakes and
            // updates ahead of the others.
            Script<FPSLimitScript>("FPSLimit");
            Script<AdvisoryScript>("Advisory");
            Script<GameStatusScript>("GameStatus");
        });
        EngineHost.Register("TrialIntro", () =>
        {
            Script<FPSLimitScript>("FPSLimit");
            Script<TrialIntroAdvisorScript>("TrialIntroAdvisor");
            Transition();
        });
        EngineHost.Register("MenuTrial", () =>
        {
            Script<FPSLimitScript>("FPSLimit");
            Script<MenuTrialScript>("MenuTrial");
        });
        EngineHost.Register("TrialAdvisor", () =>
        {
            Script<FPSLimitScript>("FPSLimit");
            Script<TrialAdvisorScript>("TrialAdvisor");
        });
        EngineHost.Register("TheLabTrial", () =>
        {
            Script<FPSLimitScript>("FPSLimit");
            // Unfilled rather than Script, because Placeholders must run only after these fields
            // and ModelLeft are set; run earlier, it would give ModelLeft a blank object, and that
            // object would then be kept.
            StageTrialScript stage = Unfilled<StageTrialScript>("Stage");
            stage.maxValue = 15;
            stage.maxMPlp = 1000;
            // Placeholders fills only fields of UnityEngine.Object types, so arrays and numbers
            // have to be set here or they stay null.
            stage.RandomState = new float[7];
            // The source is added to the stage's own object, so a Play prints "Stage plays ...",
            // not the name of a placeholder object.
            stage.audioSource = stage.gameObject.AddComponent<AudioSource>();
            Player();
            Transition();
            stage.ModelLeft = Model("ModelLeft", -6f, 0f);
            EngineHost.Placeholders(stage);
        });
        Stage("TheLab2", 40);
        Stage("TheLab3", 58);
        Stage("TheLab4", 85);
        Stage("TheLab5", 99);
        // Loading one of these clears every object not kept by DontDestroyOnLoad and adds nothing;
        // registering the name makes RequestLoad accept it instead of printing the build-settings
        // message.
        EngineHost.Register("Menu", () => { });
        EngineHost.Register("MainMenu", () => { });
        EngineHost.Register("CreditScene", () => { });
    }

    /// <summary>
    /// Shared builder for the later lab stages, which differ only in maxValue; for example,
    /// Stage("TheLab3", 58) registers a build that sets maxValue to 58 on every load.
    /// </summary>
    private static void Stage(string scene, float maxValue)
    {
        EngineHost.Register(scene, () =>
        {
            Script<FPSLimitScript>("FPSLimit");
            StageScript stage = Unfilled<StageScript>("Stage");
            stage.maxValue = maxValue;
            stage.maxMPlp = 1000;
            stage.RandomState = new float[20];
            stage.RandomModel = new float[4];
            stage.audioSource = stage.gameObject.AddComponent<AudioSource>();
            stage.PanelStore = new GameObject("PanelStore");
            // Hidden during the build, so "hidden" is recorded as the starting state; a later
            // SetActive(true) prints "PanelStore shown".
            stage.PanelStore.SetActive(false);
            Player();
            Transition();
            Script<GameStatusScript>("GameStatus");
            stage.ModelUp = Model("ModelUp", 0f, 6f);
            stage.ModelDown = Model("ModelDown", 0f, -6f);
            stage.ModelLeft = Model("ModelLeft", -6f, 0f);
            stage.ModelRight = Model("ModelRight", 6f, 0f);
            // Only ModelLeft starts active; the inactive models get no Awake or Start, and their
            // boxes take no part in Physics until they are shown.
            stage.ModelUp.SetActive(false);
            stage.ModelDown.SetActive(false);
            stage.ModelRight.SetActive(false);
            EngineHost.Placeholders(stage);
        });
    }

    private static void Player()
    {
        PlayerScript player = Unfilled<PlayerScript>("Player");
        GameObject go = player.gameObject;
        player.Colaider = go.AddComponent<BoxCollider2D>();
        player.spriteRenderer = go.AddComponent<SpriteRenderer>();
        player.animator = go.AddComponent<Animator>();
        player.audioSource = go.AddComponent<AudioSource>();
        // Spawn points sit one unit up, down, left and right of the origin; the nine select
        // positions run from x −4 to 4 at y −4.
        player.spawnA = Point("spawnA", 0f, 1f);
        player.spawnB = Point("spawnB", 0f, -1f);
        player.spawnC = Point("spawnC", -1f, 0f);
        player.spawnD = Point("spawnD", 1f, 0f);
        player.CuadroSelectPosA = Point("CuadroSelectPosA", -4f, -4f);
        player.CuadroSelectPosB = Point("CuadroSelectPosB", -3f, -4f);
        player.CuadroSelectPosC = Point("CuadroSelectPosC", -2f, -4f);
        player.CuadroSelectPosD = Point("CuadroSelectPosD", -1f, -4f);
        player.CuadroSelectPosE = Point("CuadroSelectPosE", 0f, -4f);
        player.CuadroSelectPosF = Point("CuadroSelectPosF", 1f, -4f);
        player.CuadroSelectPosG = Point("CuadroSelectPosG", 2f, -4f);
        player.CuadroSelectPosH = Point("CuadroSelectPosH", 3f, -4f);
        player.CuadroSelectPosI = Point("CuadroSelectPosI", 4f, -4f);
        // Attack prefabs are tagged with their own names and bullets are Untagged; Instantiate
        // copies the tag, so CompareTag on a clone sees it.
        player.AttackPPrefab = Shot("AttackP", "AttackP");
        player.AttackTPrefab = Shot("AttackT", "AttackT");
        player.AttackSPrefab = Shot("AttackS", "AttackS");
        player.AttackVPrefab = Shot("AttackV", "AttackV");
        player.AttackCPrefab = Shot("AttackC", "AttackC");
        player.BulletCianPrefab = Shot("BulletCian", "Untagged");
        player.BulletLimaPrefab = Shot("BulletLima", "Untagged");
        player.BulletVioletPrefab = Shot("BulletViolet", "Untagged");
        player.BulletOrangePrefab = Shot("BulletOrange", "Untagged");
        // These three are not passed to Prefab, so unlike the shots they stay in the scene.
        player.TPrefab = new GameObject("TPrefab");
        player.SPrefab = new GameObject("SPrefab");
        player.VPrefab = new GameObject("VPrefab");
        player.TSprite = player.TPrefab.AddComponent<SpriteRenderer>();
        player.SSprite = player.SPrefab.AddComponent<SpriteRenderer>();
        player.VSprite = player.VPrefab.AddComponent<SpriteRenderer>();
        EngineHost.Placeholders(player);
    }

    private static void Transition()
    {
        TransitionScript transition = Unfilled<TransitionScript>("Transition");
        transition.TransitionImage = new GameObject("TransitionImage");
        transition.TransitionSprite = transition.TransitionImage.AddComponent<UnityEngine.UI.Image>();
    }

    /// <summary>The model: a BoxCollider2D box with ModelATrialScript, tagged after its side of the player.</summary>
    private static GameObject Model(string tag, float x, float y)
    {
        // Named and tagged after its side; for example, Model("ModelUp", 0f, 6f) gives an object
        // ModelUp, tagged ModelUp, at (0, 6, 0).
        ModelATrialScript model = Unfilled<ModelATrialScript>(tag);
        GameObject go = model.gameObject;
        go.tag = tag;
        go.transform.position = new Vector3(x, y, 0f);
        // The box is 1 by 1 and the model has no Rigidbody2D, so it can only trigger against an
        // object that has one, such as a shot.
        model.Colaider = go.AddComponent<BoxCollider2D>();
        model.RandomParticle = new float[3];
        model.ParticleP = new GameObject("ParticleP");
        ParticlePScript particle = model.ParticleP.AddComponent<ParticlePScript>();
        particle.spriteRenderer = model.ParticleP.AddComponent<SpriteRenderer>();
        // ParticleP becomes a template, so its script wakes only in copies. Placeholders runs
        // afterwards, so ParticleP keeps this object.
        EngineHost.Prefab(model.ParticleP);
        EngineHost.Placeholders(model);
        return go;
    }

    private static GameObject Shot(string name, string tag)
    {
        GameObject go = new GameObject(name) { tag = tag };
        AttacksScript shot = go.AddComponent<AttacksScript>();
        shot.rb2D = go.AddComponent<Rigidbody2D>();
        shot.Colaider = go.AddComponent<BoxCollider2D>();
        shot.audioSource = go.AddComponent<AudioSource>();
        // Placeholders runs before Prefab; its blank objects stay in the scene, and every clone
        // points at those same blanks, because Instantiate redirects only references to the
        // original's own components.
        EngineHost.Placeholders(shot);
        EngineHost.Prefab(go);
        return go;
    }

    private static Transform Point(string name, float x, float y)
    {
        Transform point = new GameObject(name).transform;
        point.position = new Vector3(x, y, 0f);
        return point;
    }

    /// <summary>
    /// Adds no placeholders, so the caller sets the script's fields and then calls Placeholders
    /// itself.
    /// </summary>
    private static T Unfilled<T>(string name) where T : MonoBehaviour
    {
        return new GameObject(name).AddComponent<T>();
    }

    private static T Script<T>(string name) where T : MonoBehaviour
    {
        T script = Unfilled<T>(name);
        EngineHost.Placeholders(script);
        return script;
    }
}
