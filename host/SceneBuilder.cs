/*
 * Builds a scene or prefab from the code alone. BuildScene and BuildPrefab create root objects
 * with the named classes. Fill then walks each component's serializable fields and asks Make for
 * the objects, sprites and lists they need; Make creates them with components, and those are
 * filled in turn, up to MaxDepth levels. What field types can't tell comes from Hints and from one
 * lazy scan of the game's IL (Asked and ScanMethod), cached in four static dictionaries that Fill
 * and Make read. The chain of components from the root is passed down, so a field of an ancestor's
 * type gets that ancestor rather than a new copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>The one builder for scenes and prefabs: an object with the root component(s), then, as a scene holds
    /// them, the objects that its public (and [SerializeField]) fields reference, with the components that the code asks
    /// of them (read from the game's IL: `field.GetComponent&lt;T&gt;()`), and list fields with as many entries as the code
    /// indexes. What a field's type can't tell stands in <see cref="Hints"/>.</summary>
    public static class SceneBuilder
    {
        /// <summary>
        /// Nesting limit for Make: at depth 5 a field gets null instead of a new object, which ends
        /// chains of objects whose components reference yet more new objects.
        /// </summary>
        const int MaxDepth = 5;
        /// <summary>
        /// The game's own assembly, found through AbstractService. Only its types get their fields
        /// filled, and only its fields are followed in the IL.
        /// </summary>
        static readonly Assembly game = typeof(AbstractService).Assembly;

        /// <summary>"Type.field" -> words: a number (list entries), component class names, "inactive" or "active" (how the
        /// object starts; else hidden when the code only ever shows it), "prefab" (an asset, not a scene object),
        /// "name=X" (the object's name), "children=N:Class,Class" (N child objects holding those components),
        /// "values=a,b" (the entries of a list of numbers or strings), "adopt=listField" (the objects of that list field of
        /// the same component become its children, as rows under their menu), "in=field" (made under the object of that earlier
        /// field of the same component), "none" (left empty),
        /// "click=Class.Method:arg" (the Button's OnClick calls that static method with that string), "sprite=path" (the
        /// Image's sprite at the start);
        /// "@Class" -> words for every object that holds a component of that class.</summary>
        public static readonly Dictionary<string, string> Hints = new Dictionary<string, string>
        {
            { "@InfoContainer", "inactive" }, { "@ConfirmDialog", "inactive" }, { "@HelpWindow", "inactive" },
            { "HelpWindow.previousWindow", "none" }, { "HelpWindow.nextWindow", "none" },
            { "HelpWindowButton.previousButton", "in=paginatorContainer" }, { "HelpWindowButton.blur", "HelpBlur" },
            // SplashScene
            // CampaignScene, MenuScene
            { "BottomBar.buttonSelectorList", "4" }, { "TeamLoader.faceList", "5" },
            { "BottomBar.workshopButton", "click=SceneTransition.LoadScene:CraftScene" }, { "BottomBar.shopButton", "click=SceneTransition.LoadScene:ShopScene" },
            { "FlagManager.questPrefabList", "children=70:FlagObject" }, { "FlagManager.pathPrefabList", "children=69:PathBetweenFlag" },
            { "CampaignMain.endOfTheGameContainer", "inactive" }, { "FlagManager.flagPrefab", "prefab" },
            // FightScene
            { "FightMain.helpWindow", "children=1:HelpWindowButton" },
            { "FightMain.themeObjectList", "5 SpriteRenderer" }, { "FightMain.fighterFullDetail", "name=FighterDetail" },
            { "FightMain.endFightWindow", "prefab" }, { "FightMain.fightDetailGameObject", "prefab" }, { "PotionsPanel.potionPrefab", "prefab" },
            { "FightMain.startMenu", "inactive" }, { "FightMain.gameOverWindow", "inactive" }, { "FightMain.potionHelp", "inactive" },
            { "FightMain.dialogModal", "inactive" }, { "FightMain.spellUnlockAnimation", "inactive" }, { "FightMain.fightEventImage", "inactive" },
            // InfiniteDungeonScene, ManorScene
            { "InfiniteDungeonMain.infiniteDungeonFloorLevelList", "1" }, { "InfiniteDungeonMain.menuWithSelectableElements", "adopt=infiniteDungeonFloorLevelList" },
            { "ManorMain.manorFloorLevelList", "5" }, { "ManorMain.menuWithSelectableElements", "adopt=manorFloorLevelList" },
            { "InfiniteDungeonMain.loaderWindow", "inactive" }, { "ManorMain.loaderWindow", "inactive" },
            // RouletteScene
            { "RouletteResultModal.goldText", "in=goldContainer" },
            { "RouletteMain.rouletteButtonList", "3" }, { "RouletteMain.betPriceList", "values=100,500,2000" },
            // ShopScene
            { "ShopMain.gamblingButtonList", "3 in=gamblingContainer" }, { "ShopMain.gamblingButtonBlueprintList", "3 in=gamblingContainer" },
            { "ShopMain.itemsInShop", "8 inactive in=itemToSellContainer" }, { "ShopMain.sellMultipleItemModal", "inactive" },
            { "ItemObject.numberLabel", "in=numberContainer" }, { "ItemObject.numberLabelForDrop", "in=numberContainerForDrop" },
            // SkinScene
            { "SkinMain.characterFaceList", "10" }, { "SkinMain.characterBackgroundList", "10" },
            { "SkinSceneSelector.skinImage", "sprite=sprites/fight/characters/char_0/char_0_walk_1" },
            // EquipmentScene, CraftScene, DungeonCreationScene
            { "EquipmentMain.equippedSlotList", "8" }, { "MonsterEditionPanel.monsterSlotList", "6" },
            { "MonsterEditionPanel.itemBeingDragged", "none" },
            // CreditsScene, DemoLanguageSelection
            // FriendsMain (no scene loads it by name)
            { "FriendsMain.historyRow", "inactive" },
        };

        /// <summary>
        /// Filled together by the first Asked call and never reset. asked maps a field to the
        /// component types that GetComponent requests of its value.
        /// </summary>
        static Dictionary<FieldInfo, HashSet<Type>> asked;
        /// <summary>
        /// Holds one more than the highest constant index used on the field, so list[4] gives 5.
        /// </summary>
        static Dictionary<FieldInfo, int> indexed;
        /// <summary>
        /// "1" or "0" when every SetActive call found on the field's object passes that same
        /// constant; "v" when the value varies or isn't a constant.
        /// </summary>
        static Dictionary<FieldInfo, string> shown;
        /// <summary>
        /// Per class, the types it requests from its own object through
        /// this.GetComponent&lt;T&gt;().
        /// </summary>
        static Dictionary<Type, HashSet<Type>> selfAsked;

        public static Type FindType(string name)
        {
            foreach (Assembly a in new[] { game, typeof(GameObject).Assembly })
            {
                // Tries the full name first, then the first public type with that simple name. The
                // game assembly is searched before the engine's, so a game class wins over an
                // engine class of the same name.
                Type t = a.GetType(name) ?? a.GetTypes().FirstOrDefault(x => x.Name == name && x.IsPublic);
                if (t != null) return t;
            }
            return null;
        }

        public static void BuildScene(string scene)
        {
            // Camera, EventSystem and Canvas are made for every scene, even an unknown or empty
            // one.
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            new GameObject("EventSystem").AddComponent<EventSystem>();
            new GameObject("Canvas").AddComponent<Canvas>();
            string[] classes;
            // An unknown scene name gives no root classes, so the scene holds only those three
            // objects and "loaded empty" is printed.
            if (!GameHost.Scenes.TryGetValue(scene, out classes)) classes = new string[0];
            var roots = new List<GameObject>();
            foreach (string name in classes)
            {
                if (name == "") { Console.WriteLine("[scene] " + scene + ": its main class is not in the code"); continue; }
                Type type = FindType(name);
                if (type == null) { Console.WriteLine("[scene] " + scene + ": " + name + " is not in the code"); continue; }
                var root = new GameObject(name);
                // Each root is built inactive and activated only after all roots are filled, so
                // none is active while any root is still being filled.
                root.SetActive(false);
                root.AddComponent<Canvas>();
                // Each root starts with a fresh, empty path at depth 0.
                Fill(root.AddComponent(type), new List<Component>(), 0);
                roots.Add(root);
            }
            if (roots.Count == 0) Console.WriteLine("[scene] " + scene + ": loaded empty");
            foreach (GameObject root in roots) root.SetActive(true);
        }

        public static GameObject BuildPrefab(string path, string[] classes)
        {
            // The asset is named after the last path segment, e.g. "ui/ItemObject" gives
            // "ItemObject".
            GameObject root = Resources.NewAsset(path.Substring(path.LastIndexOf('/') + 1));
            foreach (string name in classes)
            {
                Type type = FindType(name);
                if (type == null) { Console.WriteLine("[prefab] " + path + ": no class " + name); continue; }
                // A class already on the root, such as one added by an earlier class's own
                // GetComponent request, is filled rather than added again.
                Component c = root.GetComponent(type) ?? root.AddComponent(type);
                Fill(c, new List<Component>(), 0);
            }
            return root;
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            // Walks from the class up through its base classes while they are in the game
            // assembly. It keeps public or [SerializeField] fields and leaves out readonly and
            // [NonSerialized] ones.
            for (; t != null && t.Assembly == game; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), true))
                        yield return f;
        }

        static string Hint(Type owner, FieldInfo f)
        {
            // The most derived class's entry wins, so a hint on the subclass overrides its base
            // class's hint for the same field. No entry gives "", which splits into no words.
            for (Type t = owner; t != null && t.Assembly == game; t = t.BaseType)
                if (Hints.TryGetValue(t.Name + "." + f.Name, out string h)) return h;
            return "";
        }

        /// <summary>
        /// Sprites count as objects, so a Sprite field gets a new named Sprite from Make.
        /// </summary>
        static bool IsObject(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || t == typeof(Sprite); }
        /// <summary>
        /// Only arrays and List&lt;T&gt; count as lists; other collection types return null and are
        /// not filled.
        /// </summary>
        static Type Element(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        static void Fill(Component c, List<Component> path, int depth)
        {
            // Engine components such as Image, Button or Camera return at once; only game classes
            // have their fields filled.
            if (c.GetType().Assembly != game) return;
            // Makes sure the IL scan has run before selfAsked is read.
            Asked();
            // For the class and each of its game base classes, engine components it asks of itself
            // are added when the object lacks them. Game classes, abstract types and interfaces
            // are skipped.
            for (Type t = c.GetType(); t.Assembly == game; t = t.BaseType)
                if (selfAsked.TryGetValue(t, out HashSet<Type> own))
                    foreach (Type needed in own)
                        if (needed.Assembly != game && !needed.IsAbstract && !needed.IsInterface && c.GetComponent(needed) == null) c.gameObject.AddComponent(needed);
            // A copy, so sibling fields and other branches don't see each other's components on
            // their path.
            path = new List<Component>(path) { c };
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                Type ft = f.FieldType, element = Element(ft);
                string[] hint = Hint(c.GetType(), f).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // "none" leaves the field as the game's own initializer set it.
                if (hint.Contains("none")) continue;
                object current = f.GetValue(c);
                // The "in=" field must already hold an object, so it has to come earlier in Fields
                // order. For example, ShopMain.itemsInShop with "in=itemToSellContainer" creates
                // its entries under that container's object.
                object holder = hint.Where(w => w.StartsWith("in=")).Select(w => Fields(c.GetType()).First(x => x.Name == w.Substring(3)).GetValue(c)).FirstOrDefault();
                // Without "in=", new objects go under the component's own object.
                GameObject parent = holder as GameObject ?? (holder as Component)?.gameObject ?? c.gameObject;
                string values = hint.Where(w => w.StartsWith("values=")).Select(w => w.Substring(7)).FirstOrDefault();
                if (values != null)
                {
                    Type item = element ?? ft;
                    // Each comma-separated value converts to the element type, or to the field's
                    // own type when it isn't a list: "values=100,500,2000" on an int list gives
                    // 100, 500 and 2000.
                    var parsed = values.Split(',').Select(v => Convert.ChangeType(v, item, System.Globalization.CultureInfo.InvariantCulture)).ToList();
                    // A field that isn't a list takes only the first value.
                    if (element == null) { f.SetValue(c, parsed[0]); continue; }
                    var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                    foreach (object v in parsed) list.Add(v);
                    // An array gets a copy of the parsed values with exactly their count as
                    // length.
                    if (ft.IsArray) { Array array = Array.CreateInstance(element, list.Count); list.CopyTo(array, 0); f.SetValue(c, array); }
                    else f.SetValue(c, list);
                }
                else if (IsObject(ft))
                {
                    // A field that already holds a live object is kept. Unity's overloaded bool
                    // makes a destroyed object false, so a destroyed object is replaced.
                    if (current != null && !(current is UnityEngine.Object o && !o)) continue;
                    // A component field whose type matches a component already on the path gets
                    // that component instead of a new one. This covers, for example, a child
                    // panel's reference back to its main class, and it stops endless recursion
                    // through such back-references.
                    Component existing = typeof(Component).IsAssignableFrom(ft) ? path.FirstOrDefault(ft.IsInstanceOfType) : null;
                    f.SetValue(c, existing != null ? existing : Make(parent, f, f.Name, ft, hint, path, depth));
                    // "adopt=" moves each entry of the named list field under the object just set,
                    // keeping local transforms. That list must already be filled, so it has to
                    // precede this field.
                    foreach (string w in hint.Where(w => w.StartsWith("adopt=")))
                        foreach (Component e in (IList)Fields(c.GetType()).First(x => x.Name == w.Substring(6)).GetValue(c)) e.transform.SetParent(((Component)f.GetValue(c)).transform, false);
                }
                else if (element != null && IsObject(element))
                {
                    // An array or list that already has entries is kept as is.
                    if (current is ICollection coll && coll.Count > 0) continue;
                    // A numeric hint word wins, so "5 SpriteRenderer" gives 5 entries. Otherwise
                    // the count comes from Indexed, which is 0 when the code never indexes the
                    // field with a constant.
                    int count = hint.Select(w => int.TryParse(w, out int n) ? n : -1).Where(n => n >= 0).DefaultIfEmpty(Indexed(f)).First();
                    var items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                    // Entries are named by field name plus index, e.g. faceList0 to faceList4; an
                    // entry Make can't build stays null.
                    for (int i = 0; i < count; i++) items.Add(Make(parent, f, f.Name + i, element, hint, path, depth));
                    if (ft.IsArray)
                    {
                        Array array = Array.CreateInstance(element, count);
                        items.CopyTo(array, 0);
                        f.SetValue(c, array);
                    }
                    else f.SetValue(c, items);
                }
            }
        }

        /// <summary>
        /// Builds one object for field f and returns it as the requested type: the GameObject, a
        /// component on it, a Sprite, or null.
        /// </summary>
        static object Make(GameObject parent, FieldInfo f, string name, Type type, string[] hint, List<Component> path, int depth)
        {
            // Sprites are plain objects with no GameObject, so the depth limit doesn't apply to
            // them.
            if (type == typeof(Sprite)) return new Sprite { name = name };
            if (depth >= MaxDepth) return null;
            var types = new List<Type>();
            // A GameObject field implies no component.
            if (type != typeof(GameObject)) types.Add(type);
            HashSet<Type> wanted;
            if (Asked().TryGetValue(f, out wanted)) types.AddRange(wanted);
            foreach (string w in hint)
                if (!char.IsDigit(w[0]) && w != "inactive" && w != "active" && w != "prefab" && !w.Contains("=")) types.Add(FindType(w));
            // Transform and RectTransform are dropped because a GameObject already has a
            // transform; abstract types and interfaces can't be added.
            types = types.Where(t => t != null && !t.IsAbstract && !t.IsInterface && t != typeof(Transform) && t != typeof(RectTransform)).Distinct().ToList();
            // A field of an abstract type or interface gets an object only when some listed type
            // implements it. The GetComponent at the end then returns that one.
            if (type != typeof(GameObject) && !types.Contains(type))
            {
                Type concrete = types.FirstOrDefault(type.IsAssignableFrom);
                if (concrete == null) return null;
            }
            // The "@Class" hints of every added type and of its game base classes join the field's
            // hint; for example, any object holding a ConfirmDialog gets "inactive".
            foreach (Type t in types)
                for (Type b = t; b != null && b.Assembly == game; b = b.BaseType)
                    if (Hints.TryGetValue("@" + b.Name, out string typeHint)) hint = hint.Concat(typeHint.Split(' ')).ToArray();
            // "name=" replaces the default name, which is the field name or, for list entries, the
            // field name plus the index.
            string objectName = hint.Where(w => w.StartsWith("name=")).Select(w => w.Substring(5)).FirstOrDefault() ?? name;
            // "prefab" objects are made as assets and stay outside the scene hierarchy.
            GameObject go = hint.Contains("prefab") ? Resources.NewAsset(objectName) : new GameObject(objectName);
            if (!hint.Contains("prefab")) go.transform.SetParent(parent.transform, false);
            string how;
            // The object starts hidden when "inactive" is given. Unless "active" is given, it also
            // starts hidden when the IL scan found only SetActive(true) on the field. The Asked()
            // != null check only forces the scan to run before shown is read.
            if (hint.Contains("inactive") || !hint.Contains("active") && Asked() != null && shown.TryGetValue(f, out how) && how == "1") go.SetActive(false);
            foreach (Type t in types)
            {
                if (go.GetComponent(t) != null) continue;
                Component added = go.AddComponent(t);
                // A Button or other Selectable without an Image gets one as its target graphic.
                if (added is Selectable s && go.GetComponent<Image>() == null) s.targetGraphic = go.AddComponent<Image>();
                // Each added component is filled one level deeper, on the path that led here.
                Fill(added, path, depth + 1);
            }
            // "children=70:FlagObject" makes 70 child objects, named after this object plus 0 to
            // 69, each holding and filling a FlagObject; several classes are separated by commas.
            foreach (string[] children in hint.Where(w => w.StartsWith("children=")).Select(w => w.Substring(9).Split(':')))
                for (int i = 0; i < int.Parse(children[0]); i++)
                {
                    var child = new GameObject(objectName + i);
                    child.transform.SetParent(go.transform, false);
                    foreach (string t in children[1].Split(',')) Fill(child.AddComponent(FindType(t)), path, depth + 1);
                }
            foreach (string[] click in hint.Where(w => w.StartsWith("click=")).Select(w => w.Substring(6).Split(':')))
            {
                // "click=SceneTransition.LoadScene:CraftScene" finds the public static
                // LoadScene(string) of SceneTransition and adds an OnClick listener that calls it
                // with "CraftScene"; the object must hold a Button.
                MethodInfo m = FindType(click[0].Substring(0, click[0].LastIndexOf('.'))).GetMethod(click[0].Substring(click[0].LastIndexOf('.') + 1), new[] { typeof(string) });
                go.GetComponent<Button>().onClick.AddListener(() => m.Invoke(null, new object[] { click[1] }));
            }
            // Loads the sprite at that path through Resources into the object's Image.
            foreach (string w in hint.Where(w => w.StartsWith("sprite="))) go.GetComponent<Image>().sprite = Resources.Load<Sprite>(w.Substring(7));
            if (type == typeof(GameObject)) return go;
            // GetComponent finds the concrete subtype that was added for an abstract field type.
            return go.GetComponent(type);
        }

        /// <summary>
        /// Zero when the IL never indexes f with a constant.
        /// </summary>
        static int Indexed(FieldInfo f) { Asked(); return indexed.TryGetValue(f, out int n) ? n : 0; }

        // Reads the game's IL once: which component each field is asked for, the constant indexes of list fields, and
        // whether the code only ever shows the field's object (SetActive(true)): such an object starts hidden.
        static Dictionary<FieldInfo, HashSet<Type>> Asked()
        {
            // The scan runs once per process; later calls return the cached map.
            if (asked != null) return asked;
            asked = new Dictionary<FieldInfo, HashSet<Type>>();
            indexed = new Dictionary<FieldInfo, int>();
            shown = new Dictionary<FieldInfo, string>();
            selfAsked = new Dictionary<Type, HashSet<Type>>();
            // All OpCodes keyed by their 16-bit value, so single-byte opcodes and 0xFE-prefixed
            // ones share one lookup.
            var ops = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static).Select(x => (OpCode)x.GetValue(null)).ToDictionary(o => o.Value);
            // Covers every method and constructor declared in each game type, static or instance,
            // public or not. Ones without a body have no IL and are skipped.
            foreach (Type type in game.GetTypes())
                foreach (MethodBase m in type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .Cast<MethodBase>().Concat(type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)))
                {
                    byte[] il = m.GetMethodBody()?.GetILAsByteArray();
                    if (il != null) ScanMethod(m, il, ops);
                }
            return asked;
        }

        /// <summary>
        /// Decodes one method body into opcode and operand pairs. It then looks for
        /// this.GetComponent&lt;T&gt;() calls and for field loads followed by indexing,
        /// GetComponent or SetActive.
        /// </summary>
        static void ScanMethod(MethodBase m, byte[] il, Dictionary<short, OpCode> ops)
        {
            var code = new List<KeyValuePair<OpCode, long>>();
            for (int i = 0; i < il.Length;)
            {
                short value = il[i++];
                // 0xFE starts a two-byte opcode: FE 01 (ceq) becomes 0xFE01, which is how OpCodes
                // stores it.
                if (value == 0xFE) value = (short)(0xFE00 | il[i++]);
                // An unknown byte ends the decoding and the method is skipped, since later offsets
                // could no longer be relied on.
                if (!ops.TryGetValue(value, out OpCode op)) return;
                long operand = 0;
                switch (op.OperandType)
                {
                    case OperandType.InlineNone: break;
                    // One-byte operands are read as signed, so ldc.i4.s -1 gives -1.
                    case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: operand = (sbyte)il[i]; i += 1; break;
                    case OperandType.InlineVar: i += 2; break;
                    case OperandType.InlineI8: case OperandType.InlineR: i += 8; break;
                    // A switch holds a 4-byte count followed by that many 4-byte targets, so 3
                    // targets skip 16 bytes.
                    case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
                    // Everything else has a 4-byte operand: metadata tokens, ldc.i4 values, long
                    // branch targets and float32 constants.
                    default: operand = BitConverter.ToInt32(il, i); i += 4; break;
                }
                code.Add(new KeyValuePair<OpCode, long>(op, operand));
            }
            // The generic arguments let tokens inside generic code resolve.
            Type[] typeArgs = m.DeclaringType.IsGenericType ? m.DeclaringType.GetGenericArguments() : null;
            Type[] methodArgs = m.IsGenericMethod ? m.GetGenericArguments() : null;
            for (int i = 0; i < code.Count; i++)
            {
                OpCode op = code[i].Key;
                // ldarg.0 directly followed by a call is a call on this, such as GetComponent<T>()
                // inside the class; its T is recorded in selfAsked for the declaring type.
                if (op == OpCodes.Ldarg_0 && !m.IsStatic && i + 1 < code.Count && code[i + 1].Key == OpCodes.Call)
                {
                    MethodBase self;
                    try { self = m.Module.ResolveMethod((int)code[i + 1].Value, typeArgs, methodArgs); } catch (Exception) { continue; }
                    if (self.Name != "GetComponent" || !self.IsGenericMethod) continue;
                    if (!selfAsked.TryGetValue(m.DeclaringType, out HashSet<Type> own)) selfAsked[m.DeclaringType] = own = new HashSet<Type>();
                    own.Add(self.GetGenericArguments()[0]);
                }
                // From here on, only loads of instance or static fields are followed.
                if (op != OpCodes.Ldfld && op != OpCodes.Ldsfld) continue;
                FieldInfo field;
                try { field = m.Module.ResolveField((int)code[i].Value, typeArgs, methodArgs); } catch (Exception) { continue; }
                // Fields of engine types are ignored.
                if (field.DeclaringType.Assembly != game) continue;
                int? constant = null;
                // Looks at no more than five instructions after the load.
                for (int j = i + 1; j < Math.Min(code.Count, i + 6); j++)
                {
                    OpCode next = code[j].Key;
                    // Stops at another field access or at a branch, past which the loaded value
                    // can't be followed.
                    if (next == OpCodes.Ldfld || next == OpCodes.Ldsfld || next == OpCodes.Stfld || next.FlowControl == FlowControl.Branch || next.FlowControl == FlowControl.Cond_Branch) break;
                    // A constant is remembered for a following index or SetActive.
                    int? c = Constant(next, code[j].Value);
                    if (c != null) { constant = c; continue; }
                    // An array element load after a constant counts as an index: items[2] gives 3,
                    // and the largest value over all methods is kept.
                    if (next.Name.StartsWith("ldelem") && constant != null) { indexed[field] = Math.Max(indexed.TryGetValue(field, out int k) ? k : 0, constant.Value + 1); break; }
                    // Other instructions are passed over. Calls are resolved; get_gameObject,
                    // get_transform, get_Item and ElementAt pass through, so
                    // field.gameObject.SetActive(true) still counts, while any other call ends the
                    // look-ahead.
                    if (next != OpCodes.Call && next != OpCodes.Callvirt) continue;
                    MethodBase called;
                    try { called = m.Module.ResolveMethod((int)code[j].Value, typeArgs, methodArgs); } catch (Exception) { break; }
                    // List indexers and ElementAt after a constant count the same way as array
                    // loads.
                    if ((called.Name == "get_Item" || called.Name == "ElementAt") && constant != null)
                        indexed[field] = Math.Max(indexed.TryGetValue(field, out int n) ? n : 0, constant.Value + 1);
                    else if (called.Name.StartsWith("GetComponent") && called.IsGenericMethod)
                    {
                        // GetComponent, GetComponentInChildren and any other generic GetComponent*
                        // call record their T against the field.
                        if (!asked.TryGetValue(field, out HashSet<Type> set)) asked[field] = set = new HashSet<Type>();
                        set.Add(called.GetGenericArguments()[0]);
                        break;
                    }
                    else if (called.Name == "SetActive")
                    {
                        // SetActive(true) compiles to ldc.i4.1, which gives "1"; a variable
                        // argument gives "v".
                        string how = constant == null ? "v" : constant.Value.ToString();
                        // Two different records for one field merge into "v", so a field with both
                        // SetActive(true) and SetActive(false) does not start hidden.
                        shown[field] = shown.TryGetValue(field, out string before) && before != how ? "v" : how;
                        break;
                    }
                    else if (called.Name != "get_gameObject" && called.Name != "get_transform" && called.Name != "get_Item" && called.Name != "ElementAt") break;
                }
            }
        }

        static int? Constant(OpCode op, long operand)
        {
            // ldc.i4.s and ldc.i4 carry the value in the operand.
            if (op == OpCodes.Ldc_I4_S || op == OpCodes.Ldc_I4) return (int)operand;
            if (op == OpCodes.Ldc_I4_M1) return -1;
            string n = op.Name;
            // ldc.i4.0 to ldc.i4.8 carry the value in their name, so "ldc.i4.3" gives 3; other
            // opcodes give null.
            return n.StartsWith("ldc.i4.") && n.Length == 8 && char.IsDigit(n[7]) ? n[7] - '0' : (int?)null;
        }
    }
}
