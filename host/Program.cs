// The host example: builds each scene's objects from a short table, runs frames (Start, Update,
// coroutines, tweens) and takes a player's typed commands: click, type, drag, key escape, wait, show, quit.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    const float FrameTime = 0.05f;

    /// <summary>
    /// Scene index (or editor name) to its root components; "Type.field=Type" points a field at another root's object
    /// ("Type.field=" leaves it empty),
    /// and "Type.group<a,b" puts the objects of fields a and b under the group, hidden until a script opens it
    /// ("Type.group>a,b" under a group shown at first); a root written "-Type" starts hidden, as a popup that a script opens.
    /// </summary>
    static readonly Dictionary<string, string> Scenes = new Dictionary<string, string>
    {
        ["0"] = "UI.MainMenu MainMenu.loadPnl=LoadPanel LoadPanel.saveDialog= MainMenu.galleryPnl=Gallery Option.credit=CreditTitle",
        ["1"] = "Map HUD Map.menuPanel=MenuPanel MenuPanel.loadPanel=LoadPanel Option.credit=CreditTitle",
        ["2"] = "SpotContainer", ["3"] = "SpotContainer", ["4"] = "SpotContainer",
        ["5"] = "Room HUD Room.menuPanel=MenuPanel Room.statusPanel=PlayerStatHUD MenuPanel.loadPanel=LoadPanel Option.credit=CreditTitle",
        ["6"] = "DateSpot TalkBox",
        ["7"] = "ShopPanel HUD -ConfirmPanel CalendarPanel ProfilePanel PlayerStatBigHUD",
        ["8"] = "Cellphone Cellphone.callPanel=CallPanel Cellphone.smsView=SmsPanel Cellphone.gamePanel=GamePanel CallInProgress.askForDateCanvGrp=AskForDate",
        ["9"] = "DatingAppoinment DatingAppoinment.talkBoxCanvsGrp=TalkBox DatingAppoinment.datingMenuCanvGrp<chatBtn,askBtn,giftBtn,endDateBtn,dateAffectionMeter",
        ["10"] = "Credit",
        ["11"] = "SameGame SameGame.startPanel>startBtn PrizeBox.tapped<prizeLabel",
        ["12"] = "BlackJack BlackJack.startPanel>startButton PrizeBox.tapped<prizeLabel",
        ["timemachine"] = "TimeMachine",
        ["talkeditor"] = "TalkEditor",
        ["leveleditor"] = "LevelEditor",
    };

    /// <summary>Parts shown with the object that holds them; every other panel starts hidden until a script opens it.</summary>
    static readonly string[] Parts = { "Typer", "ProgressBar", "AnalogProgressBar", "PrizeBox", "PageMarker", "SnapScroll", "SpriteContainer", "AutoSaveItem" };

    /// <summary>Fields that hold a prefab asset, which scripts copy with Instantiate.</summary>
    static readonly string[] PrefabFields = { "ShopPanel.shopListItemPrefab", "DateSpot.levellingStatBox", "BlackJack.cardPrefab",
        "LoadPanel.loadItemPrefab", "CellEditor.btnPre", "EventEditor.btnPre", "LevelEditor.row", "SelectItemFromArray.btn" };

    /// <summary>Parts a scene or prefab holds hidden until its script shows them, and a field it leaves unused.</summary>
    static readonly string[] Hidden = { "LevelingStatBox.performBtn", "LevelingStatBox.hud", "BlackJack.hitBtn", "BlackJack.standBtn", "EndGamePanel.thxUBtn",
        "SaveLoadItem.charName", "SaveLoadItem.dateLabel", "SaveLoadItem.description", "ChooseDialog.heroineBtns" };

    static readonly Dictionary<Type, Component> _shared = new Dictionary<Type, Component>();
    static Dictionary<string, string> _links;

    public static void Main(string[] args)
    {
        UnityEngine.Debug.quiet = Environment.GetEnvironmentVariable("LOVESTORY_LOG") == null;
        Start(args.Length > 0 ? args[0] : "0");
        Show();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            string[] p = line.Trim().Split(' ', 3);
            try
            {
                switch (p[0])
                {
                    case "click": Click(p[1]); break;
                    case "type": Type(p[1], p.Length > 2 ? p[2] : ""); break;
                    case "key": Input.pressed.Add(KeyCode.Escape); Run(FrameTime); Input.pressed.Clear(); break;
                    case "drag": Drag(p[1], p[2]); break;
                    case "date": Date(p[1]); break;
                    case "wait": Run(float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture)); continue;
                    case "show": Show(); continue;
                    case "quit": Application.Quit(); continue;
                    default: Console.WriteLine("commands: click NAME, type NAME TEXT, drag NAME X,Y, date YYYY-MM-DD, key escape, wait SECONDS, show, quit"); continue;
                }
            }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
            Run(2);
        }
        if (Application.quitRequested) Console.WriteLine("quit");
        Engine.Close();
    }

    /// <summary>Loads the first scene and runs its first frames.</summary>
    public static void Start(string scene)
    {
        Engine.sceneRequested -= OnSceneRequested;
        Engine.sceneRequested += OnSceneRequested;
        BuildScene(scene);
        Run(2);
    }

    static void OnSceneRequested(int index) => BuildScene(index.ToString());

    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds && !Application.quitRequested; t += FrameTime) Engine.Frame(FrameTime);
    }

    public static void BuildScene(string name)
    {
        Console.WriteLine("== scene " + name);
        _shared.Clear();
        // The persistent audio and config objects come with whichever scene starts the game.
        string[] parts = (Scenes[name] + " AudioManager Config").Split(' ').Distinct().ToArray();
        _links = parts.Where(s => s.Contains('=')).ToDictionary(s => s.Split('=')[0], s => s.Split('=')[1]);
        var roots = parts.Where(s => !s.Contains('=') && !s.Contains('<') && !s.Contains('>')).Select(s => TypeOf(s.TrimStart('-'))).ToList();
        // The persistent singletons are kept across loads, as their Awake says.
        roots.RemoveAll(t => (t == typeof(AudioManager) && AudioManager.instance) || (t == typeof(Config) && UnityEngine.Object.FindObjectOfType<Config>()));
        List<Component> made = roots.Select(t => _shared[t] = Create(t)).ToList();
        foreach (Component c in made) Prefabs.Fill(c, Shared);
        foreach (string[] e in _links.Where(l => l.Value == "").Select(l => l.Key.Split('.')))
            foreach (Component c in Engine.AllObjects().Select(g => g.GetComponent(TypeOf(e[0]))).Where(c => c).ToList())
            {
                UnityEngine.Object.Destroy(((Component)c.GetType().GetField(e[1]).GetValue(c)).gameObject);
                c.GetType().GetField(e[1]).SetValue(c, null);
            }
        foreach (string s in parts.Where(s => s.Contains('<') || s.Contains('>')))
        {
            string[] g = s.Split('.', '<', '>', ',');
            Component owner = Engine.AllObjects().Select(o => o.GetComponent(TypeOf(g[0]))).First(c => c);
            GameObject group = Field(owner, g[1]);
            group.SetActive(s.Contains('>'));
            foreach (string f in g.Skip(2)) Field(owner, f).transform.SetParent(group.transform, false);
        }
        foreach (string[] h in Hidden.Select(h => h.Split('.')))
            foreach (Component c in Engine.AllObjects().Select(o => o.GetComponent(TypeOf(h[0]))).Where(c => c).ToList())
                foreach (Component part in c.GetType().GetField(h[1]).GetValue(c) as System.Collections.IEnumerable ?? new[] { Field(c, h[1]).transform })
                    part.gameObject.SetActive(false);
        if (made.FirstOrDefault() is SpotContainer spots)
        {
            spots.LocationId = int.Parse(name) - 2;
            for (int i = 0; i < Data.Locations[spots.LocationId].locations.Length; i++)
                spots.buttons.Add(Make<Button>(spots.gameObject, Data.Locations[spots.LocationId].locations[i].name));
        }
        // The board's sixteen tiles hold eight pairs, and its countdown starts from a minute and a half.
        if (made.FirstOrDefault() is SameGame board)
        {
            board.timerLength = 90;
            int[] faces = Enumerable.Range(0, 16).Select(i => i / 2).OrderBy(i => UnityEngine.Random.value).ToArray();
            for (int i = 0; i < 16; i++)
            {
                SameGameItem tile = Make<SameGameItem>(board.gameObject, "tile");
                tile.btn = tile.gameObject.AddComponent<Button>();
                tile.index = faces[i];
                Prefabs.Fill(tile, null);
                board.items.Add(tile);
            }
        }
        // The gallery scrolls its container, and its page marker starts on the first page.
        if (UnityEngine.Object.FindObjectOfType<Gallery>() is Gallery gallery)
        {
            gallery.scrollRect.content = gallery.container;
            for (int i = 0; i < gallery.pageMarker.markers.Length; i++)
                gallery.pageMarker.markers[i].sprite = Resources.Load<Sprite>(i == 0 ? "ui/gallery/gallery_mark_on" : "ui/gallery/gallery_mark_off");
            foreach (GalleryItem item in gallery.galleryItems) item.imgLock.sprite = new Sprite { name = "lock" };
        }
        foreach (Component c in made) c.gameObject.SetActive(!parts.Contains("-" + c.GetType().Name));
        // The laptop's way back to the room is a button wired in the scene itself, not in a script.
        if (name == "7") Make<Button>(made[0].gameObject, "exitBtn").onClick.AddListener(() => Helper.TransitionFade(.5f, 5));
    }

    static GameObject Field(Component owner, string name) =>
        owner.GetType().GetField(name).GetValue(owner) is GameObject go ? go : ((Component)owner.GetType().GetField(name).GetValue(owner)).gameObject;

    static T Make<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }

    static System.Type TypeOf(string name) => typeof(DateSpot).Assembly.GetType(name) ?? typeof(GoogleAnalyticsV3).Assembly.GetType(name);

    /// <summary>One object per project component type in the scene, built inactive and filled as the editor would.</summary>
    /// <summary>A panel first met in a field is placed under the object that holds that field.</summary>
    static Component Shared(Component owner, System.Type t, string field)
    {
        if (PrefabFields.Contains(field))
        {
            Component prefab = Prefabs.Asset(t, field.Split('.')[1]);
            foreach (string h in Hidden.Where(h => h.StartsWith(t.Name + ".")))
                ((Component)t.GetField(h.Split('.')[1]).GetValue(prefab)).gameObject.SetActive(false);
            return prefab;
        }
        if (_links.TryGetValue(field, out string linked)) { if (linked == "") return null; t = TypeOf(linked); }
        else if (!typeof(MonoBehaviour).IsAssignableFrom(t)) return null;
        // A part belongs to the object holding it: each field gets its own, named by the field.
        bool part = Parts.Contains(t.Name);
        if (!part && _shared.TryGetValue(t, out Component c) && c) return c;
        c = Create(t);
        if (part) c.gameObject.name = field.Split('.')[1]; else _shared[t] = c;
        c.transform.SetParent(owner.transform, false);
        c.gameObject.SetActive(part);
        Prefabs.Fill(c, Shared);
        return c;
    }

    static Component Create(System.Type t)
    {
        GameObject go = new GameObject(t.Name);
        go.SetActive(false);
        Component c = go.AddComponent(t);
        go.AddComponent<CanvasGroup>();
        return c;
    }

    /// <summary>The last active object of that name, or with "name#N" the Nth (from 0) of several.</summary>
    public static GameObject Find(string name)
    {
        string[] p = name.Split('#');
        var all = Engine.AllObjects().Where(g => g.activeInHierarchy && g.name == p[0]).ToList();
        return (p.Length > 1 ? all.ElementAtOrDefault(int.Parse(p[1])) : all.LastOrDefault())
            ?? throw new Exception("nothing active named " + name);
    }

    public static void Click(string name)
    {
        GameObject go = Find(name);
        if (go.GetComponent<Toggle>() is Toggle t) { if (t.interactable) t.isOn = !t.isOn; return; }
        Button b = go.GetComponent<Button>() ?? throw new Exception(name + " is not a button");
        if (b.interactable && b.enabled) b.onClick.Invoke(); else Console.WriteLine(name + " is disabled");
    }

    /// <summary>Sets the date in the device's open date dialog; the game then comes back in front.</summary>
    public static void Date(string yyyyMmDd)
    {
        AndroidJavaObject.AnswerDateDialog(DateTime.ParseExact(yyyyMmDd, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
        Engine.Focus(true);
    }

    public static void Type(string name, string text)
    {
        GameObject go = Find(name);
        if (go.GetComponent<Slider>() is Slider s) { s.value = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture); return; }
        InputField f = go.GetComponent<InputField>() ?? throw new Exception(name + " takes no typing");
        f.text = text;
        f.onEndEdit.Invoke(text);
    }

    /// <summary>A swipe by x,y on the object: its scroll content follows the finger between the begin and end of the drag.</summary>
    public static void Drag(string name, string by)
    {
        GameObject go = Find(name);
        string[] xy = by.Split(',');
        var move = new Vector2(float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture));
        var data = new UnityEngine.EventSystems.PointerEventData { pressPosition = Vector2.zero, position = move };
        var handler = go.GetComponent<UnityEngine.EventSystems.IEndDragHandler>() ?? throw new Exception(name + " takes no drag");
        (handler as UnityEngine.EventSystems.IBeginDragHandler)?.OnBeginDrag(data);
        ScrollRect scroll = handler.GetType().GetField("scrollRect")?.GetValue(handler) as ScrollRect;
        if (scroll != null) scroll.content.anchoredPosition += new Vector2(scroll.horizontal ? move.x : 0, scroll.vertical ? move.y : 0);
        handler.OnEndDrag(data);
    }

    /// <summary>Prints the active objects that show something: texts, buttons, inputs, toggles, sliders.</summary>
    static void Show()
    {
        var active = Engine.AllObjects().Where(g => g.activeInHierarchy).ToList();
        foreach (GameObject g in active)
        {
            var same = active.Where(o => o.name == g.name).ToList();
            string name = same.Count > 1 ? g.name + "#" + same.IndexOf(g) : g.name;
            string path = g.transform.parent == null ? g.name : g.transform.parent.gameObject.name + "/" + g.name;
            if (g.GetComponent<Text>() is Text t && t.text.Length > 0) Console.WriteLine($"  {path}: {t.text.Replace("\n", " | ")}");
            if (g.GetComponent<Button>() is Button b) Console.WriteLine($"  [{name}]" + (b.interactable && b.enabled ? "" : " (disabled)"));
            if (g.GetComponent<InputField>() is InputField f) Console.WriteLine($"  <{g.name}> \"{f.text}\"");
            if (g.GetComponent<Toggle>() is Toggle o) Console.WriteLine($"  ({name}) {(o.isOn ? "on" : "off")}");
            if (g.GetComponent<Image>() is Image img && img.color.a > 0)
            {
                if (img.color != Color.white) Console.WriteLine($"  {path} tinted {(int)(img.color.r * 255)},{(int)(img.color.g * 255)},{(int)(img.color.b * 255)}");
                if (img.sprite != null) Console.WriteLine($"  {path} shows {img.sprite.name}");
            }
            if (g.GetComponent<Card>() is Card card) Console.WriteLine($"  {name} at {card.rectTrans.anchoredPosition.x},{card.rectTrans.anchoredPosition.y}");
            if (g.GetComponent<SameGameItem>() is SameGameItem tile)
                Console.WriteLine($"  {name} at {tile.rectTrans.anchoredPosition.x},{tile.rectTrans.anchoredPosition.y}: " + (!tile.item.gameObject.activeInHierarchy ? "gone" : tile.cover.gameObject.activeInHierarchy ? "closed" : "face " + tile.index));
            if (g.GetComponent<ProgressBar>() is ProgressBar bar) Console.WriteLine($"  {path} bar: {bar.fill.fillAmount:0.00}");
            if (g.GetComponent<Slider>() is Slider s) Console.WriteLine($"  {{{g.name}}} {s.value}");
        }
    }
}
