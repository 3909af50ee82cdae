// Stand-in for Unity's scene files: builds the three scenes in code, attaches the game's scripts
// and sets their public fields, as the editor would. Units: the player walks 1 a frame; the ground's
// top is at y = 0 in mainPanel.
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build is the builder handed to Engine.Begin, which calls it with each scene name it loads.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// EndX is the left edge of the ending boxes, which are 2000 wide and centred 1000 past it;
    /// FinalItemX puts the final item 20 left of the player's start at 0.
    /// </summary>
    public const int EndX = 330, FinalItemX = -20;
    static readonly Color32 Black = new Color32(0, 0, 0, 255), Faint = new Color32(0, 0, 0, 40);

    public static void Build(string name)
    {
        // An unknown name builds nothing and leaves an empty scene.
        switch (name)
        {
            case "EntryScene": BuildEntryScene(); break;
            case "GameScene": BuildGameScene(); break;
            case "Ending": BuildEnding(); break;
        }
    }

    static void BuildEntryScene()
    {
        Init init = new GameObject("Init").AddComponent<Init>();
        init.wordL = AddText("L", "L", Faint);
        init.wordI = AddText("I", "I", Faint);
        init.wordF = AddText("F", "F", Faint);
        init.wordE = AddText("E", "E", Faint);
        init.finalEndingTips = AddText("finalEndingTips", "?", new Color32(0, 0, 0, 0));
        init.loadingText = AddText("loadingText", "", Black);
        init.btnStartGame = new GameObject("btnStartGame").AddComponent<Button>();
    }

    static void BuildGameScene()
    {
        Transform panel = new GameObject("mainPanel").transform;
        // Centred at y = -5 and 10 tall, the ground spans y = -10 to 0 and x = -1000 to 1000.
        AddBox("ground", panel, 0, -5, 2000, 10, false);

        // Centred at y = 2 and 4 tall, the player stands with its feet on the ground's top.
        GameObject player = AddBox("player", panel, 0, 2, 2, 4, false);
        character hero = player.AddComponent<character>();
        hero.playerMoveControll = player.AddComponent<Rigidbody2D>();
        hero.aniPlayer = player.AddComponent<SkeletonGraphic>();
        hero.playerTrans = player.transform;
        hero.mainPanel = panel;

        hero.finalItem = AddItem("finalItem", panel, FinalItemX);
        hero.itemArr = new GameObject("itemArr");
        hero.itemArr.transform.parent = panel;
        // ItemX puts the 30 items 10 apart, from x = 20 for item0 to x = 310 for item29.
        for (int i = 0; i < 30; i++)
        {
            AddItem("item" + i, hero.itemArr.transform, ItemX(i));
        }
        // Each line and box stands halfway between two items.
        AddBox("qingnianLine", panel, ItemX(9) + 5, 50, 1, 200, true);
        // The lines stand at x = 115, 205 and 255 and span y = -50 to 150, so the player meets
        // them at any jump height.
        AddBox("zhongnianLine", panel, ItemX(18) + 5, 50, 1, 200, true);
        AddBox("laonianLine", panel, ItemX(23) + 5, 50, 1, 200, true);
        hero.careerList = new GameObject("careerList");
        hero.careerList.transform.parent = panel;
        for (int i = 0; i < 3; i++)
        {
            // The three careers stand at x = 125, 145 and 165, between items 10 and 11, 12 and 13,
            // 14 and 15.
            AddItem("career_item" + i, hero.careerList.transform, ItemX(10 + 2 * i) + 5);
        }
        // The setback boxes at x = 215 and 265 span y = 0 to 10; the player, 4 tall, overlaps them
        // only while its centre is below 12.
        AddBox("cuozhe1", panel, ItemX(19) + 5, 5, 1, 10, true);
        AddBox("cuozhe2", panel, ItemX(24) + 5, 5, 1, 10, true);

        // The platform is solid and has its own Rigidbody2D, so the physics step moves it by the
        // velocity that blockMove sets.
        GameObject block = AddBox("block", panel, 80, 45, 10, 1, false);
        block.AddComponent<blockMove>().blockMoveController = block.AddComponent<Rigidbody2D>();

        // The endings stand one above the other from EndX on, with gaps as tall as the player, so
        // that the height of the jump decides which one is reached.
        AddBox("End3", panel, EndX + 1000, 1, 2000, 2, true);
        // With the player 4 tall, its centre must be below 4 to touch End3, between 4 and 14 to
        // touch End2 and above 14 to touch End1; a centre of exactly 4 or 14 touches none.
        AddBox("End2", panel, EndX + 1000, 9, 2000, 6, true);
        AddBox("End1", panel, EndX + 1000, 108, 2000, 184, true);

        hero.txtTips = AddText("txtTips", "", Black);
        hero.tipsAniController = new GameObject("tipsPanel").AddComponent<Animator>();
        hero.itemBox = new GameObject("itemBox").AddComponent<Image>();
        hero.leftBar = new GameObject("leftBar").transform;
        hero.bgmPlayer = new GameObject("bgm").AddComponent<AudioSource>();
    }

    static void BuildEnding()
    {
        Ending ending = new GameObject("Ending").AddComponent<Ending>();
        ending.titleTxt = AddText("title", "", Black);
        ending.contentTxt = AddText("content", "", Black);
        ending.loadingText = AddText("loadingText", "", Black);
        ending.btnRetry = new GameObject("btnRetry").AddComponent<Button>();
        ending.bgmPlayer = new GameObject("bgm").AddComponent<AudioSource>();
    }

    public static float ItemX(int index) => 20 + 10 * index;

    static Text AddText(string name, string text, Color32 color)
    {
        Text label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        label.color = color;
        return label;
    }

    static GameObject AddBox(string name, Transform parent, float x, float y, float width, float height, bool isTrigger)
    {
        var box = new GameObject(name);
        box.transform.parent = parent;
        // x and y are offsets from the parent, added to its world position at the time the box is
        // made.
        box.transform.position = parent.position + new Vector3(x, y, 0);
        Collider2D collider = box.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = isTrigger;
        return box;
    }

    // A pickup on the ground with a blank sprite of its own name.
    static Item AddItem(string name, Transform parent, float x)
    {
        // A 2-wide pickup centred at y = 1 rests on the ground's top; as a trigger it does not
        // stop the player.
        GameObject item = AddBox(name, parent, x, 1, 2, 2, true);
        // The sprite carries the item's own name, so the itemBox image shows which item was taken.
        item.AddComponent<Image>().sprite = new Sprite { name = name };
        return item.AddComponent<Item>();
    }
}
