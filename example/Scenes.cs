// The host example's scenes: what Unity's scene files would hold, built on the stand-in for Unity in stubs/.
// Each builder makes the objects with the names, tags and scripts that the scripts look up; sprites are
// named blank placeholders. A button's click calls the script method that its layout binds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the scene builders that SceneManager runs by name, the clickable buttons of the current
/// scene, and a sprite cache. Engine.Load removes the old scene's roots before it calls a builder,
/// so each builder starts from an empty scene.
/// </summary>
public static class Scenes
{
    public static readonly string[] Items = { "Item1", "Item2", "Item3", "Item4" };
    /// <summary>
    /// Maps a button object to the script call its layout binds. Canvas clears it, so each builder
    /// calls Canvas before any Button. Clones made by Instantiate get no entry here.
    /// </summary>
    static readonly Dictionary<GameObject, Action> clicks = new Dictionary<GameObject, Action>();
    /// <summary>
    /// One Sprite per name for the whole run, so two images asking for "Heart" share the same
    /// object; it is never cleared.
    /// </summary>
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    /// <summary>
    /// Must run before the first SceneManager.LoadScene, which throws ArgumentException for a name
    /// with no builder.
    /// </summary>
    public static void Register()
    {
        SceneManager.builders["GameStart"] = GameStart;
        SceneManager.builders["GameDescription"] = GameDescription;
        SceneManager.builders["Stage1"] = Stage1;
        SceneManager.builders["NextStage"] = NextStage;
        SceneManager.builders["Stage3"] = Stage3;
        SceneManager.builders["GameOver"] = GameOver;
        SceneManager.builders["GameClear"] = GameClear;
    }

    /// <summary>The button at that path, as GameObject.Find sees it, calls what its layout binds, in the next frame;
    /// false if there is none.</summary>
    public static bool Click(string path)
    {
        // Find returns only active objects, so a button under a hidden panel is not found. In
        // Stage3 the bare path "Button" matches the first store button, because that group comes
        // before the Instruction panel in the walk; "Instruction/Button" reaches the start button.
        GameObject button = GameObject.Find(path);
        // An object that exists but has no bound click, such as "Canvas", also gives false.
        if (button is null || !clicks.TryGetValue(button, out Action onClick)) return false;
        // The click costs a whole frame: time moves on 1/60 s, and the click runs after every
        // Update of that frame.
        Engine.Frame(onClick);
        return true;
    }

    /// <summary>The scene's name, then each active object under its parent: name, tag, position and what it shows.</summary>
    public static string Show()
    {
        var screen = new StringBuilder(SceneManager.GetActiveScene().name + "\n");
        // Prefabs were taken out of the roots, so they never appear here.
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Show(root, 1, screen);
        return screen.ToString();
    }

    /// <summary>
    /// Roots come in at depth 1, which indents them two spaces; each level adds two more.
    /// </summary>
    static void Show(GameObject o, int depth, StringBuilder screen)
    {
        // Returning before the recursion hides the inactive object's whole subtree.
        if (!o.activeSelf) return;
        screen.Append(new string(' ', depth * 2) + o.name + (o.tag == "Untagged" ? "" : " [" + o.tag + "]"));
        // The world position (parent's plus local), with z dropped by the cast.
        screen.Append(" " + (Vector2)o.transform.position);
        Image image = o.GetComponent<Image>();
        if (image != null)
        {
            Color c = image.color;
            if (image.sprite != null) screen.Append(" " + image.sprite.name);
            // Printed only when the colour is not opaque white; the invariant culture keeps a
            // decimal point in every locale.
            if (c.r != 1 || c.g != 1 || c.b != 1 || c.a != 1) screen.Append(FormattableString.Invariant($" colour {c.r:0.00} {c.g:0.00} {c.b:0.00} {c.a:0.00}"));
            if (image.fillAmount != 1) screen.Append(FormattableString.Invariant($" fill {image.fillAmount:0.00}"));
        }
        Slider slider = o.GetComponent<Slider>();
        if (slider != null) screen.Append(FormattableString.Invariant($" value {slider.value:0.00}"));
        TextMeshProUGUI text = o.GetComponent<TextMeshProUGUI>();
        if (text != null) screen.Append(" \"" + text.text + "\"");
        float angle = o.transform.eulerAngles.y;
        // Rounded to whole degrees and left out at 0.
        if (angle != 0) screen.Append(FormattableString.Invariant($" y angle {angle:0}"));
        screen.Append('\n');
        for (int i = 0; i < o.transform.childCount; i++) Show(o.transform.GetChild(i).gameObject, depth + 1, screen);
    }

    static Sprite Art(string name) => sprites.TryGetValue(name, out Sprite sprite) ? sprite : sprites[name] = new Sprite(name);

    /// <summary>
    /// The constructor puts the object at the root. The parent setter keeps its world position, so
    /// the local position is set afterwards, making x and y relative to the parent.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y, params Type[] components)
    {
        var o = new GameObject(name, components);
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    /// <summary>A UI object with an Image showing that sprite, and these scripts.</summary>
    static GameObject Picture(string name, Transform parent, float x, float y, string sprite, params Type[] scripts)
    {
        // For Picture(..., typeof(Fade)) the types become RectTransform, Image, Fade. The
        // RectTransform makes the transform a RectTransform, and the constructor skips it when it
        // adds components.
        GameObject o = Make(name, parent, x, y, scripts.Prepend(typeof(Image)).Prepend(typeof(RectTransform)).ToArray());
        // A null sprite leaves the Image empty, as for Fade, Answer and Order.
        o.GetComponent<Image>().sprite = sprite == null ? null : Art(sprite);
        return o;
    }

    static T Button<T>(string name, Transform parent, float x, float y, string sprite, Action<T> onClick) where T : Component
    {
        T script = Picture(name, parent, x, y, sprite, typeof(T)).GetComponent<T>();
        // The lambda captures this script instance. Binding the same object again replaces its
        // entry.
        clicks[script.gameObject] = () => onClick(script);
        return script;
    }

    static GameObject Text<T>(string name, Transform parent, float x, float y) =>
        Make(name, parent, x, y, typeof(RectTransform), typeof(TextMeshProUGUI), typeof(T));

    /// <summary>Every scene: a Canvas holding a full-screen overlay that fades out.</summary>
    static Transform Canvas()
    {
        // Drops the previous scene's bindings, whose objects Engine.Load has already removed.
        clicks.Clear();
        Transform canvas = Make("Canvas", null, 0, 0, typeof(RectTransform)).transform;
        // Fade is the canvas's first child.
        Picture("Fade", canvas, 0, 0, null, typeof(Fade));
        return canvas;
    }

    /// <summary>The instruction panel whose button starts the stage.</summary>
    static void Instruction(Transform canvas)
    {
        Transform panel = Picture("Instruction", canvas, 0, 0, "Instruction").transform;
        // Its path is "Instruction/Button", or "Canvas/Instruction/Button" in full.
        Button<OffButton>("Button", panel, 0, -150, "Start", b => b.Off());
    }

    static void GameStart()
    {
        Transform canvas = Canvas();
        Picture("Picture", canvas, 0, 200, "Title", typeof(Quest));
        Button<ChangeScene>("HowTo", canvas, -200, -200, "HowTo", c => c.ChangeGameDescription());
        Button<ChangeScene>("Start", canvas, 200, -200, "Start", c => c.ChangeMap());
    }

    static void GameDescription()
    {
        Transform canvas = Canvas();
        Button<ChangeScene>("Start", canvas, 200, -200, "Start", c => c.ChangeMap());
        Button<ChangeScene>("Title", canvas, -200, -200, "Title", c => c.ChangeTitle());
    }

    static void Stage1()
    {
        Transform canvas = Canvas();
        Make("Flag", null, 0, 0, typeof(FlagController));
        // The player's collider keeps the default 1 by 1 box: from y -3.5 to -2.5, half a unit
        // above the ground.
        Make("Player", null, 0, -3, typeof(PlayerController), typeof(Collider2D)).tag = "Player";
        GameObject ground = Make("Ground", null, 0, -4.5f, typeof(Collider2D));
        ground.tag = "Ground";
        // The ground spans x -10 to 10 and y -5 to -4.
        ground.GetComponent<Collider2D>().size = new Vector2(20, 1);
        ItemSpawn spawn = Make("ItemSpawn", null, 0, 4.1f, typeof(ItemSpawn)).GetComponent<ItemSpawn>();
        spawn.ItemPre = Item("Apple");
        spawn.BugPre = Item("Bug");
        Transform hearts = Make("Panel", canvas, -800, 450, typeof(RectTransform), typeof(HeartController)).transform;
        // Names Heart, Heart (1) and Heart (2); the panel sits at x -800, so they stand at world x
        // -800, -740 and -680.
        for (int i = 0; i < 3; i++) Picture(i == 0 ? "Heart" : "Heart (" + i + ")", hearts, i * 60, 0, "Heart");
        // The slider starts at 0, the default of its backing field; Stage3 sets its own to 1.
        Make("Slider", canvas, -800, 380, typeof(RectTransform), typeof(Slider), typeof(SliderController));
        Text<TimerController>("Timer", canvas, 800, 450);
        Instruction(canvas);
    }

    /// <summary>A falling item's prefab, tagged Apple or Bug.</summary>
    static GameObject Item(string tag)
    {
        // Made at the root, then taken out of the roots, so it never runs or shows. The tag and
        // size set afterwards are copied into every clone.
        GameObject item = Engine.Prefab(Make(tag, null, 0, 0, typeof(ItemFall), typeof(Collider2D)));
        item.tag = tag;
        item.GetComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
        return item;
    }

    static void NextStage()
    {
        Button<ChangeScene>("Next", Canvas(), 0, -200, "Next", c => c.ChangeStage());
    }

    static void Stage3()
    {
        Transform canvas = Canvas();
        Make("Flag", null, 0, 0, typeof(FlagController));
        Make("StageController", null, 0, 0, typeof(Stage3Controller));
        GameObject shopkeeper = Picture("Shopkeeper", canvas, 100, -150, "Shopkeeper", typeof(AppleController));
        shopkeeper.tag = "Player";
        // Local (0, 80) under the shopkeeper puts it at world (100, -70), hidden until shown.
        Picture("Answer", shopkeeper.transform, 0, 80, null).SetActive(false);
        // pos1 to pos5 stand at x 100 to 500.
        for (int i = 1; i <= 5; i++) Make("pos" + i, canvas, i * 100, 0, typeof(RectTransform));
        GuestSpawn spawn = Make("GuestSpawn", canvas, 600, 0, typeof(RectTransform), typeof(GuestSpawn)).GetComponent<GuestSpawn>();
        spawn.tag = "Spawn";
        spawn.GuestPre = Guest();
        for (int i = 1; i <= 5; i++)
        {
            // Five clones at world x 100 to 500 under the canvas, each named "Guest(Clone)" except
            // the first, which is renamed "Guest".
            GameObject guest = GameObject.Instantiate(spawn.GuestPre, new Vector3(i * 100, 0, 0), Quaternion.identity, canvas);
            if (i == 1) guest.name = "Guest";
        }
        Make("Slider", canvas, -800, 450, typeof(RectTransform), typeof(Slider)).GetComponent<Slider>().value = 1;
        Text<TimerController>("Timer", canvas, 800, 450);
        Transform buttons = Make("GameObject", canvas, 100, -350, typeof(RectTransform)).transform;
        for (int i = 0; i < Items.Length; i++)
            Button<StoreButton>(i == 0 ? "Button" : "Button (" + i + ")", buttons, i * 150, 0, Items[i], b => b.OnQuest());
        Instruction(canvas);
        Test test = Text<Test>("Debug", canvas, 800, -450).GetComponent<Test>();
        // The text component already exists on the object, so the field is pointed at it here.
        test.textMeshProUGUI = test.GetComponent<TextMeshProUGUI>();
    }

    /// <summary>A guest's prefab: child 0 the order bubble, whose child shows the order; child 1 what it was served.</summary>
    static GameObject Guest()
    {
        GameObject guest = Engine.Prefab(Picture("Guest", null, 0, 0, "Guest", typeof(GuestCon)));
        guest.GetComponent<GuestCon>().X = Art("X");
        // Child 0, inactive; clones copy that flag.
        GameObject bubble = Picture("Bubble", guest.transform, 0, 120, "Bubble");
        bubble.SetActive(false);
        // Four sprites in Items order. Clone copies arrays held in public fields, so each guest
        // gets its own array of the same sprites.
        Picture("Order", bubble.transform, 0, 0, null, typeof(QuestionItem)).GetComponent<QuestionItem>().thisImage = Items.Select(Art).ToArray();
        // Child 1, inactive, placed at the same spot as the bubble.
        Picture("Served", guest.transform, 0, 120, null).SetActive(false);
        return guest;
    }

    static void GameOver()
    {
        Transform canvas = Canvas();
        Make("Flag", null, 0, 0, typeof(FlagController));
        Button<RetryButton>("Retry", canvas, 200, -200, "Retry", r => r.Retry());
        Button<ChangeScene>("Title", canvas, -200, -200, "Title", c => c.ChangeTitle());
    }

    static void GameClear()
    {
        Button<ChangeScene>("Title", Canvas(), 0, -200, "Title", c => c.ChangeTitle());
    }
}
