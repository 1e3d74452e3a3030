// The host's part of the Unity editor: the scenes and prefabs, as blank placeholders carrying the game's own
// scripts, with the names, tags, children and inspector fields those scripts look up.
using System;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Register gives Engine one build action per scene name and builds every prefab straight away.
    /// Each scene action runs again whenever its scene loads, so it makes fresh objects each time.
    /// Fields set by hand are set before Fill runs on a script, because Fill only fills fields that
    /// are still empty.
    /// </summary>
    public static class Scenes
    {
        public static readonly string[] Bombs = { "ZhaDan", "ShiJianZD" };
        /// <summary>
        /// Shared by the store scene's AppJin and the AppJin prefab, so both stand at (50, 0, 0).
        /// </summary>
        private static readonly Vector3 AppJinInStore = new Vector3(50, 0, 0);

        public static void Register()
        {
            // Asset marks each prefab as an asset, and Engine leaves assets out of its live
            // objects and out of Awake. So the prefab objects built here get no Awake, Start or
            // Update; only their clones do.
            Engine.Build(Prefabs);
            Engine.RegisterScene("SplashScreen", () =>
            {
                Camera();
                Script<InitGameData>("InitGameData");
                Obj("splashscene").AddComponent<splashscene>();
                Obj("lb_version").AddComponent<Text>();
                // Set after Script returns but still inside the scene's Build, so LoadingSence's
                // Awake, which runs once the build ends, already sees IsLoading true.
                Script<LoadingSence>("LoadingSence").IsLoading = true;
            });
            Engine.RegisterScene("MenuSreen", Menu);
            Engine.RegisterScene("ModeSelectScreen", () =>
            {
                Camera();
                string[] modes = { "ShuiMiTao", "JiShi", "FeiBiaoXZ", "BoLuo", "YangTao" };
                // Worked out in order, the five fruits stand at (-60, 10), (-30, -20), (0, 10),
                // (30, -20) and (60, 10), with alternate heights for even and odd i.
                for (int i = 0; i < modes.Length; i++) ModeFruit(modes[i], null, new Vector3(-60 + 30 * i, i % 2 == 0 ? 10 : -20, 0));
                // Mode2 to Mode6 each carry an UnlockMode whose senceLevel is the number in its
                // name.
                foreach (int level in new[] { 2, 3, 4, 5, 6 })
                {
                    GameObject mode = Obj("Mode" + level);
                    mode.AddComponent<SpriteRenderer>();
                    mode.AddComponent<UnlockMode>().senceLevel = level;
                }
                UnlockMessage unlock = Obj("UnlockMessage").AddComponent<UnlockMessage>();
                // objUnlock is set before Fill, so Fill keeps it and only makes placeholders for
                // the fields still empty; unlockMsg is a child of that same object.
                unlock.objUnlock = Obj("objUnlock", unlock.transform);
                Obj("unlockMsg", unlock.objUnlock.transform).AddComponent<Text>();
                Fill(unlock);
            });
            Engine.RegisterScene("StoreScreen", () =>
            {
                Camera();
                // The store's three fruits sit under FruitModeLayer, while the other scenes'
                // fruits are root objects.
                Transform layer = Obj("FruitModeLayer").transform;
                ModeFruit("DaoJu", layer, new Vector3(-50, 0, 0));
                ModeFruit("ShanZu", layer, new Vector3(0, 0, 0));
                ModeFruit("AppJin", layer, AppJinInStore);
                ResourcesBar();
            });
            Engine.RegisterScene("PropsBuyScreen", () => Shop(true));
            Engine.RegisterScene("KnifeBuyScreen", () => Shop(false));
            Engine.RegisterScene("PlaySplashScreen", () =>
            {
                Camera();
                Script<LoadingSence>("LoadingSence");
            });
            // All five play scenes share the one Play builder.
            foreach (string play in new[] { "ClassicScreen", "TimeRushScreen", "DartsScreen", "ZenScreen", "ActionScreen" })
                Engine.RegisterScene(play, Play);
            Engine.RegisterScene("GameOverScreen", () =>
            {
                Camera();
                GameObject bar = ResourcesBar();
                GameOverController over = Obj("GameOverController").AddComponent<GameOverController>();
                // ResBarObj and ScoreSpriteObj point at objects built in this scene before Fill
                // runs, so Fill does not swap them for blank placeholders.
                over.ResBarObj = bar;
                over.ScoreSpriteObj = Script<ScoreSprite>("Score").gameObject;
                Fill(over);
                ModeFruit("DaoJu", null, new Vector3(-50, -10, 0));
                ModeFruit("ShanZu", null, new Vector3(0, -10, 0));
                ModeFruit("YangTao", null, new Vector3(50, -10, 0));
            });
        }

        private static void Prefabs()
        {
            // Half is built first because every fruit prefab uses it for both leftOBJ and
            // rightOBJ.
            GameObject half = Asset("Prefabs/Fruit/Half", Obj("Half"));
            half.AddComponent<Rigidbody>();
            half.AddComponent<FruitDestroy>();
            // Each key of Config.allFruitDic gives one prefab, registered under Prefabs/Fruit/
            // plus that key and tagged with Config.FruitFlag.
            foreach (string name in Config.allFruitDic.Keys)
            {
                GameObject fruit = Obj(name);
                fruit.tag = Config.FruitFlag;
                FruitControl control = fruit.AddComponent<FruitControl>();
                control.leftOBJ = control.rightOBJ = half;
                fruit.AddComponent<Rigidbody>();
                fruit.AddComponent<SphereCollider>().radius = 1f;
                Asset("Prefabs/Fruit/" + name, fruit);
            }
            // Seven prefabs, WuZi1 to WuZi7, registered under Config.WuZiPath followed by the
            // numbers 1 to 7.
            for (int i = 1; i <= 7; i++)
            {
                GameObject wuZi = Asset(Config.WuZiPath + i, Obj("WuZi" + i));
                wuZi.AddComponent<Image>();
                wuZi.AddComponent<WuZiControl>();
            }
            Asset("Prefabs/Effects/BaoZhaOBJ", Obj("BaoZhaOBJ")).AddComponent<BaoZhaDestroy>();
            GameObject tshlg = Asset("Prefabs/Effects/TSHLG", Obj("TSHLG"));
            tshlg.AddComponent<SpriteRenderer>();
            tshlg.AddComponent<TSHLGBXController>();
            GameObject combos = Asset("Prefabs/Effects/CombosEffect", Obj("CombosEffect"));
            combos.AddComponent<Image>();
            Fill(combos.AddComponent<CombosController>());
            Asset("Prefabs/Effects/LostObj", Script<LostWeightController>("LostObj").gameObject);
            GameObject save = Asset("Prefabs/Effects/SaveObj", Obj("SaveObj"));
            // The SaveController sits on a child named SavePanel; the prefab that is registered is
            // its parent, SaveObj.
            Script<SaveController>("SavePanel", save.transform);
            Asset("Prefabs/Effects/OBJEnough", Script<NotEnoughController>("OBJEnough").gameObject);
            Asset("Prefabs/Comm/MessageBox", Script<MessageBox>("MessageBox").gameObject);
            // Script has already run Fill on the store, so CoinsObj and AppObj, if they started
            // empty, now hold placeholder objects. The buy buttons for the listed ids become their
            // children.
            StoreController store = Script<StoreController>("ShopCanvas");
            store.gameObject.AddComponent<EventSystem>();
            foreach (string id in new[] { "coins250000", "coins120000", "coins45000", "coins20000", "coins8000", "coins3000" })
                BuyButton(id, store.CoinsObj.transform);
            foreach (string id in new[] { "GoldApple", "Apples6", "Apples36", "Apples60", "Apples210", "Apples1000" })
                BuyButton(id, store.AppObj.transform);
            Asset("Prefabs/Comm/ShopCanvas", store.gameObject);
            foreach (string name in new[] { "ShuiMiTao", "AppJin" })
            {
                // AppJin stands at AppJinInStore and ShuiMiTao at the origin. Each gets an Image
                // child with a SpriteRenderer before it is registered under Config.PrefbHuanFruit
                // plus its name.
                GameObject fruit = ModeFruit(name, null, name == "AppJin" ? AppJinInStore : Vector3.zero);
                Obj("Image", fruit.transform).AddComponent<SpriteRenderer>();
                Asset(Config.PrefbHuanFruit + name, fruit);
            }
            PlayerControl player = Asset("Prefabs/" + Config.PlayerFlag, Obj(Config.PlayerFlag)).AddComponent<PlayerControl>();
            // One blade prefab is made for each slot already in DaoFengArray and registered under
            // Config.DaoFengPath plus its index from 0. Each blade is also put into its slot, so
            // the player prefab holds the blades themselves.
            for (int i = 0; i < player.DaoFengArray.Length; i++)
            {
                GameObject blade = Asset(Config.DaoFengPath + i, Obj("DaoFeng" + i));
                blade.AddComponent<TrailRenderer>();
                // DaoFengName is the object's own name: DaoFeng0, DaoFeng1 and so on.
                blade.AddComponent<DaoFengDestory>().DaoFengName = blade.name;
                player.DaoFengArray[i] = blade;
            }
            player.DaoGuang = Asset("Prefabs/Effects/DaoGuang", Obj("DaoGuang"));
            Obj("Light", player.DaoGuang.transform).AddComponent<SpriteRenderer>();
            player.DaoGuang.AddComponent<DaoGuangController>();
        }

        private static void Menu()
        {
            Camera();
            MenuButtonClickEvent menu = Obj("MenuButtonClickEvent").AddComponent<MenuButtonClickEvent>();
            // The layers start inactive, as hidden panels. rateBonus is an active child of the
            // inactive RateUsLayer, and every layer is set on the script before Fill runs.
            menu.rateBonus = Obj("rateBonus", Obj("RateUsLayer", null, false).transform);
            menu.FreeGameLayer = Obj("FreeGameLayer", null, false);
            menu.settingLayer = Obj("settingLayer", null, false);
            menu.image_NewHit = Obj("image_NewHit", null, false);
            Fill(menu);
            Obj("UnityWebViewManager").AddComponent<UnityWebViewManager>();
            Fill(Obj("QuitLayer", null, false).AddComponent<QuiteController>());
        }

        private static void Shop(bool isProps)
        {
            Camera();
            ResourcesBar();
            GameObject panel = Obj("ButtonPanel");
            PropsClickEvent click = Obj("EventSystem").AddComponent<PropsClickEvent>();
            click.gameObject.AddComponent<EventSystem>();
            // Written in full because Scenes has its own Camera method; the camera made by
            // Camera() a few lines up carries the MainCamera tag.
            click.cameraSelf = UnityEngine.Camera.main;
            // Four sprites named Icon0 to Icon3.
            click.IconArray = Sprites("Icon", 4);
            click.ButtonPanel = panel;
            click.targetObj = Obj("targetObj");
            click.targetObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(620, 200);
            click.parentTrans = Obj("Canvas").transform;
            Fill(click);
            PropsListInfo list = Obj("PropsListInfo").AddComponent<PropsListInfo>();
            list.IsProps = isProps;
            list.ButtonPanel = panel;
            // The item prefab registered under Scene/PropsItem is tagged ChooseBG and has a Lock
            // child tagged LockedTitle, plus Title and TitleImage children.
            GameObject item = Asset("Scene/PropsItem", Obj("Item"));
            item.tag = "ChooseBG";
            item.AddComponent<Image>();
            item.AddComponent<Button>();
            Obj("Title", item.transform).AddComponent<Text>();
            Obj("TitleImage", item.transform).AddComponent<Image>();
            GameObject locked = Obj("Lock", item.transform);
            locked.tag = "LockedTitle";
            locked.AddComponent<Image>();
            list.CreatePrefabs = item;
            list.ComingSoon = Asset("Scene/ComingSoon", Obj("ComingSoon"));
            Fill(list);
        }

        private static void Play()
        {
            Camera();
            FruitManager fruitManager = Obj("FruitManager").AddComponent<FruitManager>();
            // The desk starts inactive at (0, -40, 0) with a box collider 240 wide, 4 high and 400
            // deep.
            fruitManager.DeskOBJ = Obj("Desk", null, false);
            fruitManager.DeskOBJ.transform.position = new Vector3(0, -40, 0);
            fruitManager.DeskOBJ.AddComponent<BoxCollider>().size = new Vector3(240, 4, 400);
            fruitManager.DeskOBJ.AddComponent<DeskCollision>();

            ClassicUI ui = Obj("ClassicUI").AddComponent<ClassicUI>();
            Obj("Shake", ui.transform);
            // Both combo objects start inactive. Each has a ScoreSprite child named Number, whose
            // GameObject is handed to its controller.
            ui.FireCombosController = Obj("FireCombos", ui.transform, false).AddComponent<FireComboController>();
            ui.FireCombosController.NumberObj = Script<ScoreSprite>("Number", ui.FireCombosController.transform).gameObject;
            ui.DefCombController = Obj("DefBombs", ui.transform, false).AddComponent<DefBombController>();
            ui.DefCombController.NumberObj = Script<ScoreSprite>("Number", ui.DefCombController.transform).gameObject;
            Fill(ui);

            Transform canvas = Obj("Canvas2DUI").transform;
            // UI0 to UI6 are created in order, so GetChild(4) is UI4 and GetChild(6) is UI6.
            for (int i = 0; i < 7; i++) Obj("UI" + i, canvas);
            canvas.GetChild(4).gameObject.AddComponent<Animator>();
            canvas.GetChild(4).gameObject.AddComponent<ChengControl>();
            canvas.GetChild(6).gameObject.AddComponent<Text>();
            canvas.GetChild(6).gameObject.AddComponent<TimeDJS>();
            Obj("Effects", Obj("EffectCanvas").transform);

            GameObject background = Obj("ChangeBackGround");
            background.AddComponent<Image>();
            Fill(background.AddComponent<ChangeBackGround>());

            PauseLayerController pause = Obj("PauseLayerController").AddComponent<PauseLayerController>();
            pause.PauseLayer = Obj("PauseLayer", pause.transform, false);
            // Every public Button field of PauseLayerController gets a Button of the same name
            // under PauseLayer. pause is never passed to Fill, so its other fields stay as they
            // are.
            foreach (FieldInfo f in typeof(PauseLayerController).GetFields().Where(f => f.FieldType == typeof(Button)))
                f.SetValue(pause, Control<Button>(f.Name, pause.PauseLayer.transform));
            // This is the one click listener added in this file; other buttons built here have
            // none.
            Control<Button>("Btn_Pause", ui.transform).onClick.AddListener(ui.OnPauseBtnClick);
        }

        private static GameObject ResourcesBar()
        {
            // Returns the bar's GameObject so GameOverScreen can hand it to its controller.
            return Script<ResourcesBarController>("ResourcesBar").gameObject;
        }

        private static GameObject ModeFruit(string name, Transform parent, Vector3 position)
        {
            // The fruit is tagged with Config.FruitFlag and gets a sphere collider of radius 6,
            // against radius 1 on the fruit prefabs. The position is a world position, set after
            // parenting.
            GameObject fruit = Obj(name, parent);
            fruit.tag = Config.FruitFlag;
            fruit.transform.position = position;
            fruit.AddComponent<SphereCollider>().radius = 6f;
            fruit.AddComponent<FruitControl>();
            return fruit;
        }

        private static void BuyButton(string itemId, Transform parent)
        {
            Button button = Control<Button>(itemId, parent);
            Obj("Icon", button.transform).AddComponent<Image>();
            // Each buy button carries an Icon image and an ItemId text holding its id, for example
            // coins8000.
            Obj("ItemId", button.transform).AddComponent<Text>().text = itemId;
        }

        private static void Camera()
        {
            // Every scene calls this first: the camera sits at z = -100, has orthographicSize 60
            // and is tagged MainCamera.
            GameObject go = Obj("Main Camera");
            go.tag = "MainCamera";
            go.transform.position = new Vector3(0, 0, -100);
            go.AddComponent<Camera>().orthographicSize = 60f;
        }

        // ---- placeholders ----
        private static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            // A null parent leaves the object at the root, and active false makes it start hidden.
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            go.SetActive(active);
            return go;
        }

        private static GameObject Asset(string path, GameObject go)
        {
            // The same object is returned, so callers keep building on the prefab after it is
            // registered.
            Engine.RegisterResource(path, go);
            return go;
        }

        private static T Script<T>(string name, Transform parent = null) where T : Component
        {
            // The script's empty public fields are filled at once, so later assignments by the
            // caller overwrite those placeholders.
            return Fill(Obj(name, parent).AddComponent<T>());
        }

        private static T Control<T>(string name, Transform parent) where T : Component
        {
            GameObject go = Obj(name, parent);
            // A Button gets an Image on the same object first.
            if (typeof(T) == typeof(Button)) go.AddComponent<Image>();
            return go.AddComponent<T>();
        }

        private static Sprite[] Sprites(string name, int count)
        {
            // Name Icon with count 4 gives Icon0, Icon1, Icon2 and Icon3.
            return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
        }

        /// <summary>Gives every empty inspector field of a script a blank placeholder, as the scene would hold.</summary>
        private static T Fill<T>(T script) where T : Component
        {
            // Only public instance fields are looked at; non-public fields are left alone.
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = f.GetValue(script);
                Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                // An existing array keeps its length, and each null slot gets a placeholder named
                // after the field and its index. For example, empty slots of a three-slot field
                // named Icons get Icons0 to Icons2.
                if (f.FieldType.IsArray && value != null)
                {
                    var array = (Array)value;
                    for (int i = 0; i < array.Length; i++)
                        if (array.GetValue(i) == null) array.SetValue(Placeholder(type, f.Name + i, script.transform), i);
                }
                else if (value == null || value is UnityEngine.Object && (UnityEngine.Object)value == null)
                {
                    // The cast in the test sends the comparison through UnityEngine.Object's ==,
                    // so a Unity object that counts as null is replaced too. A null placeholder
                    // leaves the field unchanged.
                    object placeholder = Placeholder(type, f.Name, script.transform);
                    if (placeholder != null) f.SetValue(script, placeholder);
                }
            }
            return script;
        }

        /// <summary>
        /// Placeholders hang under the script's transform and take the field's name. A Sprite is
        /// made bare, a GameObject gets an Image, and a Transform is an empty child. Any other
        /// Component type goes through Control&lt;T&gt;, found by reflection because the type is
        /// only known at run time.
        /// </summary>
        private static object Placeholder(Type type, string name, Transform parent)
        {
            if (type == typeof(Sprite)) return new Sprite { name = name };
            if (type == typeof(GameObject)) return Control<Image>(name, parent).gameObject;
            if (type == typeof(Transform)) return Obj(name, parent).transform;
            // Fields of other types, such as int or string, give null and keep their value.
            if (!typeof(Component).IsAssignableFrom(type)) return null;
            var component = (Component)typeof(Scenes).GetMethod("Control", BindingFlags.NonPublic | BindingFlags.Static)
                .MakeGenericMethod(type).Invoke(null, new object[] { name, parent });
            // A MonoBehaviour placeholder is filled in turn, so a field of a script type gets a
            // whole tree of placeholders below it.
            return component is MonoBehaviour ? Fill(component) : component;
        }
    }
}
