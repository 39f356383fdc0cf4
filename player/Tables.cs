// The player's tables: the objects, project components (by type name) and field values that each scene file and prefab holds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
	public static class Tables
	{
		// Scene name → its objects. Obj: a root (or a path under one); Ui: under the "Canvas" root (SceneFile.MakeCanvas).
		public static readonly Dictionary<string, Action<Build>> Scenes = new Dictionary<string, Action<Build>>
		{
			["Test"] = s => s.MainCamera().Ui("TestPopup", "ZenmeNia.TallenorUINormalButton").Obj("GameTestSceneManage", "Game.GameTestSceneManage"),
			["DressupPopShop"] = s => Dressup(s, "DressupPopShop"),
			["DressupClubCraze"] = s => Dressup(s, "DressupClubCraze"),
			["DressupEclaires"] = s => Dressup(s, "DressupEclaires"),
			["DressupRMoney"] = s => Dressup(s, "DressupRMoney"),
			["DressupSunSports"] = s => Dressup(s, "DressupSunSports"),
			["Map"] = s => s.MainCamera().Ui("StopPos").At(0, -200).Ui("StopPos/P0").At(-80, 0).Ui("StopPos/P1").At(80, 0).Ui("StopPos/P2").At(-160, 0).Ui("StopPos/P3").At(160, 0)
				.Ui("Npc0", "NPCController").At(0, -200).Set("m_StopPosParent", "Canvas/StopPos").Ui("CrossPromo", "CrossPromoButton").At(-440, 300).Ui("CrossPromo/CrossPromoBtn", Image)
				.Ui("Guide", "GuideManager").Ui("Guide/mMask", Image).Ui("Guide/guidePanel")
				.Ui("CoverShoot", Image, "MapHouseButton", "GiftSymbolControl").Set("sceneId", "CoverShoot").Set("sceneType", "CoverShoot")
				.Ui("CoverShoot/CountTime", "MapGiftCountTimeView").At(0, -80),
			["Spa"] = Spa,
		};

		const string Button = "ZenmeNia.TallenorUINormalButton", Image = "UnityEngine.UI.Image";

		// A dress-up scene: the line-up, the item panel off to the right and the buttons.
		static void Dressup(Build s, string id)
		{
			s.MainCamera().Ui("RightPanel").At(463, 0).Ui("RightPanel/Categories").At(-300, 300).Ui("RightPanel/Items").At(0, 150)
				.Ui("Back", Image, Button).At(-72, 300).Set("m_ButtonID", "Common_Back").Ui("Home", Image, Button).At(-440, 300).Set("m_ButtonID", "Common_Return")
				.Ui("Random", Image, Button).At(-440, -300).Set("m_ButtonID", "Dress_Romdom").Ui("right", Image, Button).At(440, -300)
				.Ui("UICollider", "UnityEngine.BoxCollider").At(362, 0).Set("size", new Vector3(300, 768, 10))
				.Obj("GameDressupSceneManage", "Game.GameDressupSceneManage", "ZenmeNia.TallenorDressupUIControl").Set("m_SceneID", id)
				.Set("m_RightScorllBg", "Canvas/RightPanel").Set("backButton", "Canvas/Back").Set("homeButton", "Canvas/Home").Set("canvas", "Canvas")
				.Set("m_CategoryParent", "Canvas/RightPanel/Categories").Set("m_ItemParent", "Canvas/RightPanel/Items").Set("m_UICollider", "Canvas/UICollider");
		}

		// The spa: three girls, the shower nozzle (its showerhead's forward axis points at the face while it is held), the camera with the
		// particles, the return/home/next buttons, the category column on the right, the guides and the scene manager with the tool tray.
		static void Spa(Build s)
		{
			s.MainCamera(0.28f, 1.29f, 1.53f).Set("localEulerAngles", new Vector3(5.5f, -180f, 0f)).Add("SpaParticleControl")
				.Obj("Nozzle", "GameSpaNozzleItemView", "UnityEngine.BoxCollider").At(-0.6f, 1.097f, 0.381f).Set("size", Vector3.one * 0.08f)
				.Obj("Nozzle/Showerhead", "ZenmeNia.TallenorMakeupShowerhead").Set("localEulerAngles", new Vector3(5.5f, 13f, 0f))
				.Ui("Left").At(-512, 0).Ui("Left/Home", Image, Button).At(68, 300).Set("m_ButtonID", "Common_Return")
				.Ui("Left/Back", Image, Button).At(-72, 300).Set("m_ButtonID", "Common_Return").Ui("Right").At(512, 0).Ui("Right/Next", Image, Button).At(72, 300)
				.Ui("Right/bg_Category").At(85, 0).Ui("Right/bg_Category/UICollider", "UnityEngine.BoxCollider").Set("size", new Vector3(184, 768, 10))
				.Ui("Right/bg_Category/Scroll", "ZenmeNia.TallenorScrollControl", "UnityEngine.UI.ScrollRect").Ui("Right/bg_Category/Scroll/m_GridGroup", "UnityEngine.UI.GridLayoutGroup")
				.Set("cellSize", new Vector2(150, 150)).Get("Canvas/Right/bg_Category/Scroll").Set("content", "Canvas/Right/bg_Category/Scroll/m_GridGroup")
				.Ui("PimpleGuide", "SpaGuide").Off().Ui("PouchGuide", "SpaGuide").Off();
			for (int i = 0; i < 7; i++) s.Ui("PimpleGuide/Icon" + i, Image).At(-90 + 30 * i, 300);
			for (int i = 0; i < 2; i++) s.Ui("PouchGuide/Icon" + i, Image).At(-40 + 80 * i, 300);
			s.Get("Canvas/PimpleGuide").Set("m_Icons", Enumerable.Range(0, 7).Select(i => "Canvas/PimpleGuide/Icon" + i))
				.Get("Canvas/PouchGuide").Set("m_Icons", new[] { "Canvas/PouchGuide/Icon0", "Canvas/PouchGuide/Icon1" });
			for (int i = 1; i <= 3; i++) s.Obj("Girls/Girl" + i, "SpaCharacterControl").Set("m_PimpleGuide", "Canvas/PimpleGuide").Set("m_PouchGuide", "Canvas/PouchGuide");
			s.Ui("Spa", "Game.SpaSceneManager").Set("m_CharacterControl", new[] { "Girls/Girl1", "Girls/Girl2", "Girls/Girl3" }).Set("bg_Category", "Canvas/Right/bg_Category")
				.Set("backButton", "Canvas/Left/Back").Set("homeButton", "Canvas/Left/Home").Set("nextButton", "Canvas/Right/Next")
				.Ui("Spa/Plant", "SpaPlantControl").At(-662, -100).Set("m_ShowOffset", new Vector3(300, 0, 0))
				.Ui("Spa/Category", "SpaCategoryControl").Set("m_UICollider", "Canvas/Right/bg_Category/UICollider").Set("UICamera", "Canvas/UICamera");
		}

		// A spa tool tray: each tool (name, class, step) in a row; the tool's icon follows the pointer; progress bars start hidden.
		static void SpaPlant(Build p, params string[] tools)
		{
			for (int i = 0; i < tools.Length; i += 3)
			{
				string t = tools[i];
				p.Ui(t, tools[i + 1]).At(0, 150 - 100 * i / 3).Set("m_category", tools[i + 2]).Ui(t + "/m_Progress", Image).Off().Ui(t + "/m_ProcessImage", Image).Off();
			}
		}

		// A spa tray the pieces are put back into: two slots; it slides up from below.
		static void SpaTray(Build p)
		{
			p.Add("SpaTrayView").Ui("Slot0").At(-100, 0).Ui("Slot1").At(100, 0).Self().Set("m_IconPosTranses", new[] { "Slot0", "Slot1" })
				.Set("m_StartPos", new Vector3(0, -600, 0)).Set("m_TartetPos", new Vector3(0, -250, 0)).Set("m_EndPos", new Vector3(0, -600, 0));
		}

		// A role's model: the head (face renderer and collider) a face's size at face height.
		static void SpaHead(Build p)
		{
			p.Obj("head").At(0f, 1.458f, 0f).Set("localScale", new Vector3(0.2f, 0.26f, 0.2f));
		}

		// The daily bonus popup: help text, the three buttons, six gift boxes and the five days of the streak.
		static void DailyBouns(Build p)
		{
			const string Text = "UnityEngine.UI.Text";
			p.Add("DailyBounsPopupView").Set("m_PopupKey", "DailyBouns").Ui("BackGround").Ui("BackGround/HelpPanel").At(0, 200).Ui("BackGround/HelpPanel/HelpText", Text)
				.Ui("BackGround/HaveDone", Image, Button).At(-200, -250).Ui("BackGround/OpenAllItem", Image, Button).At(0, -250).Ui("BackGround/MoreAward", Image, Button).At(200, -250)
				.Ui("BackGround/Close", Image, Button).At(450, 330).Set("m_ButtonID", "Popup_Close");
			var gifts = new List<string>();
			for (int i = 1; i <= 6; i++)
			{
				string g = "BackGround/Gift" + i;
				gifts.Add(g);
				p.Ui(g, Image, "DailyRewardItemView").At(-375 + 150 * (i - 1), 0).Set("GiftBoxAnim", new[] { "gift_open_1", "gift_open_2", "gift_open_3", "gift_open_4" })
					.Ui(g + "/gifticon", Image).Ui(g + "/AwardIcon", Image).Ui(g + "/AwardIcon/coinNum", Text);
			}
			for (int d = 1; d <= 5; d++) p.Ui("BackGround/Day" + d, "DailyBounsProgressView").At(-360 + 180 * (d - 1), 120).Set("DayIndex", d).Ui("BackGround/Day" + d + "/completeSymbol", Image);
			p.Self().Set("mHelpTextPanel", "BackGround/HelpPanel").Set("mHelpText", "BackGround/HelpPanel/HelpText").Set("mHaveDoneButton", "BackGround/HaveDone")
				.Set("mOpenAllBoxButton", "BackGround/OpenAllItem").Set("mShowRvButton", "BackGround/MoreAward").Set("closeBtn", "BackGround/Close").Set("giftItems", gifts);
		}

		// Prefab path (or its file name) → what the blank prefab carries: Add/Set on the prefab itself, Obj/Ui for its children.
		public static readonly Dictionary<string, Action<Build>> Prefabs = new Dictionary<string, Action<Build>>
		{
			["Panel_TestPop"] = p => p.Add("ZenmeNia.TallenorGenericPopupBase").Set("m_PopupKey", "TestPop").Ui("Close", "ZenmeNia.TallenorUINormalButton").Set("m_ButtonID", "Popup_Close"),
			["Panel_Invitation"] = p => p.Add("InvitationPopup").Set("m_PopupKey", "Invitation").Ui("EnterInvitation", "ZenmeNia.TallenorUINormalButton"),
			["GameLoading"] = p => p.Add("GameLoadingAnim").Set("m_LogoTargetY", 0),
			["prefabs/dressup_category"] = p => p.Add(Image),
			["prefabs/dressup_item"] = p => p.Add(Image),
			["NeedBuyGoldPopup"] = p => p.Add("ZenmeNia.TallenorGenericPopupBase").Set("m_PopupKey", "NeedBuyGold").Ui("Close", "ZenmeNia.TallenorUINormalButton").Set("m_ButtonID", "Popup_Close"),
			["GameAgeGatePopup"] = p => p.Add("GameAgeGateManagerView").Set("m_PopupKey", "AgeGate").Set("minAge", 1).Set("itemPrefab", Resources.Load<GameObject>("AgeGateItem"))
				.Ui("imageBgUI", Image, "GameAgeGateDragView").Ui("scrollRect").Ui("dragRolerTrans").Ui("AgeGateUp", Image, Button).At(200, 100).Ui("AgeGateDown", Image, Button).At(200, -100)
				.Ui("AgeGateOK", Image, Button).At(0, -250).Ui("disableOkButton", Image).At(0, -250),
			["AgeGateItem"] = p => p.Add("GameAgeGateDragView").Ui("Text", "UnityEngine.UI.Text"),
			["MiniStorePopup"] = p => p.Add("ZenmeNia.TallenorGenericPopupBase").Set("m_PopupKey", "MiniStore").Ui("Close", "ZenmeNia.TallenorUINormalButton").Set("m_ButtonID", "Popup_Close"),
			["DailyBounsPopup"] = DailyBouns,
			["CoinGround"] = p => p.Add("DailyRewardCoinView").Ui("coin1", Image).Ui("coin2", Image).Ui("coin3", Image).Ui("coin4", Image).Ui("coin5", Image)
				.Self().Set("Allcoins", new[] { "coin1", "coin2", "coin3", "coin4", "coin5" }),
			["role/Mia"] = SpaHead, ["role/Tallenor"] = SpaHead, ["role/Marry"] = SpaHead,
			["spa_category"] = p => p.Add("SpaCategoryButton").Set("m_EnableMove", false).Ui("m_Icon", Image).Ui("m_SelectImage", Image).Ui("m_FinishedObj", Image).Off(),
			["spa_plant_cleanser"] = p => SpaPlant(p, "Cleanser", "SpaCleanserButton", "Cleanser"),
			["spa_plant_mask"] = p => { SpaPlant(p, "Mask", "SpaCleanserButton", "Mask"); p.Self().Add("SpaMaskControl").Set("m_TrayPrefab", Resources.Load("spa_tray", Runner.FindType("SpaTrayView")))
				.Ui("m_CucumberParent").Ui("m_CucumberParent/Cucumber1", "SpaPasteButton").At(-100, 0).Ui("m_CucumberParent/Cucumber2", "SpaPasteButton").At(-100, -100).Ui("m_MaskParent"); },
			["spa_plant_pimple"] = p => SpaPlant(p, "Pimple", "SpaPimpleButton", "Pimple", "Swab", "SpaPimpleButton", "PimpleSwab"),
			["spa_plant_nosestrip"] = p => { SpaPlant(p, "Nosestrip", "SpaNosestripButton", "Nosestrip"); p.Self().Add("SpaNosestripControl").Set("m_TrayPrefab", Resources.Load("spa_tray", Runner.FindType("SpaTrayView"))); },
			["spa_plant_steam"] = p => SpaPlant(p, "Steam", "SpaSteamButton", "Steam"),
			["spa_plant_pouch"] = p => SpaPlant(p, "Pouch", "SpaPouchButton", "Pouch"),
			["spa_plant_concealer"] = p => SpaPlant(p, "Concealer", "SpaConcealerButton", "Concealer"),
			["spa_plant_perfume"] = p => SpaPlant(p, "Perfume", "SpaPerfumeButton", "Perfume"),
			["spa_tray"] = SpaTray,
		};

		// SceneManager.SceneBuilder: the roots are made inactive, filled (rule 5), then woken together, as a loaded scene file is.
		public static bool BuildScene(string name)
		{
			Action<Build> make;
			if (!Scenes.TryGetValue(name, out make)) return false;
			var b = new Build(null);
			make(b);
			SceneFile.Fill(b.roots.ToArray());
			foreach (GameObject r in b.roots)
			{
				if (!b.off.Contains(r)) r.SetActive(true);
			}
			return true;
		}

		// Resources.PrefabMade.
		public static void PrefabMade(string path, GameObject go)
		{
			Action<Build> make;
			if (Prefabs.TryGetValue(path, out make) || Prefabs.TryGetValue(Path.GetFileName(path), out make)) make(new Build(go));
			SceneFile.Fill(go);
		}
	}

	// Makes a scene's or a prefab's objects; each call acts on the last object made (at first the prefab itself).
	public class Build
	{
		readonly GameObject prefab;
		internal readonly List<GameObject> roots = new List<GameObject>();
		internal readonly List<GameObject> off = new List<GameObject>();
		GameObject current;

		public Build(GameObject prefab) { this.prefab = current = prefab; }

		// An object at path (missing parents made blank) carrying the named components (project or engine types).
		public Build Obj(string path, params string[] types) { return Make(path, false, types); }
		// The same with a RectTransform, under the scene's "Canvas" root or in the prefab.
		public Build Ui(string path, params string[] types) { return Make(path, true, types); }

		public Build MainCamera(float x = 0f, float y = 1f, float z = -10f)
		{
			Obj("Main Camera", "UnityEngine.Camera").At(x, y, z);
			current.tag = "MainCamera";
			return this;
		}

		// Back to the prefab itself: Add and Set act on it again.
		public Build Self() { current = prefab; return this; }
		// Back to an object already made (a path as Set's strings name it): Add and Set act on it again.
		public Build Get(string path) { current = (GameObject)Ref(path, typeof(GameObject)); return this; }

		public Build At(float x, float y, float z = 0f) { current.transform.localPosition = new Vector3(x, y, z); return this; }
		public Build Off() { if (roots.Contains(current)) off.Add(current); else current.SetActive(false); return this; }

		public Build Add(params string[] types)
		{
			foreach (string name in types)
			{
				Type t = Runner.FindType(name);
				if (t != null && !current.GetComponents<Component>().Any(c => c.GetType() == t)) current.AddComponent(t);
			}
			return this;
		}

		// Sets a field (or property) of the current object's components; strings name objects of this build or assets, lists convert.
		public Build Set(string member, object value)
		{
			foreach (Component c in current.GetComponents<Component>().Reverse())
			{
				for (Type t = c.GetType(); t != null; t = t.BaseType)
				{
					const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
					FieldInfo f = t.GetField(member, all);
					PropertyInfo p = f == null ? t.GetProperty(member, all) : null;
					if (f != null) { f.SetValue(c, Convert(value, f.FieldType)); return this; }
					if (p != null && p.CanWrite) { p.SetValue(c, Convert(value, p.PropertyType)); return this; }
				}
			}
			Debug.LogWarning("player: no field " + member + " on " + current.name);
			return this;
		}

		Build Make(string path, bool ui, string[] types)
		{
			if (ui && prefab != null && !(prefab.transform is RectTransform) && prefab.transform.childCount == 0) prefab.AddComponent<RectTransform>();
			Transform parent = prefab != null ? prefab.transform : (ui ? Root("Canvas", true) : null);
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length - 1; i++) parent = parent == null ? Root(parts[i], false) : parent.Find(parts[i]);
			GameObject go = SceneFile.NewObject(parts[parts.Length - 1], parent, ui);
			if (parent == null) { go.SetActive(false); roots.Add(go); }
			current = go;
			return Add(types);
		}

		Transform Root(string name, bool canvas)
		{
			GameObject r = roots.FirstOrDefault(x => x.name == name);
			if (r != null) return r.transform;
			r = canvas ? SceneFile.MakeCanvas(name).gameObject : SceneFile.NewObject(name, null, false);
			r.SetActive(false);
			roots.Add(r);
			return r.transform;
		}

		object Convert(object v, Type type)
		{
			if (v == null || type.IsInstanceOfType(v)) return v;
			if (type.IsEnum) return Enum.Parse(type, v.ToString());
			if (typeof(Object).IsAssignableFrom(type) && v is string) return Ref((string)v, type);
			List<object> items = v is IEnumerable && !(v is string) ? ((IEnumerable)v).Cast<object>().ToList() : null;
			if (items != null && type.IsArray)
			{
				Array a = Array.CreateInstance(type.GetElementType(), items.Count);
				for (int i = 0; i < items.Count; i++) a.SetValue(Convert(items[i], type.GetElementType()), i);
				return a;
			}
			if (items != null && type.IsGenericType && typeof(IList).IsAssignableFrom(type))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (object o in items) list.Add(Convert(o, type.GetGenericArguments()[0]));
				return list;
			}
			return System.Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
		}

		// An object of this build by path (its GameObject or component), else an asset by Resources.
		Object Ref(string path, Type type)
		{
			if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return Resources.Load(path, type);
			string[] parts = path.Split(new[] { '/' }, 2);
			Transform t = prefab != null ? prefab.transform.Find(path) : Root(parts[0], parts[0] == "Canvas");
			if (prefab == null && parts.Length > 1) t = t.Find(parts[1]);
			return type == typeof(GameObject) ? (Object)t.gameObject : t.GetComponent(type);
		}
	}
}
