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
	/// <summary>
	/// Scenes and Prefabs map a name to a builder that makes objects through a Build. Runner.Start
	/// installs BuildScene as SceneManager.SceneBuilder and PrefabMade as Resources.PrefabMade, so
	/// these tables are consulted whenever a scene loads or a prefab is made. Paths in Set values
	/// start at a root: for example "Canvas/Left/Map" is the Map object under the Left object under
	/// the Canvas root.
	/// </summary>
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
			["Map"] = s =>
			{
				// Order matters here: "StopPos" must exist before "StopPos/P0", because Make looks
				// up each parent with Transform.Find. At is a local position, so P0 at (-80, 0)
				// sits at (-80, -200) on the canvas.
				s.MainCamera().Ui("StopPos").At(0, -200).Ui("StopPos/P0").At(-80, 0).Ui("StopPos/P1").At(80, 0).Ui("StopPos/P2").At(-160, 0).Ui("StopPos/P3").At(160, 0)
				.Ui("Npc0", "NPCController").At(0, -200).Set("m_StopPosParent", "Canvas/StopPos").Ui("CrossPromo", "CrossPromoButton").At(-440, 300).Ui("CrossPromo/CrossPromoBtn", Image)
				.Ui("Guide", "GuideManager").Ui("Guide/mMask", Image).Ui("Guide/guidePanel");
				// A house for each scene the map leads to, named after it.
				string[] houses = { "DressupPopShop", "DressupClubCraze", "DressupEclaires", "DressupRMoney", "DressupSunSports", "MakeupEyes", "Hairsalon", "Contest", "CoverShoot" };
				// Nine houses in a row at y 100, x = -400 + 100 * i: the first at -400, the fifth
				// at 0 and the ninth at 400. Set puts sceneId on whichever of the object's
				// components declares it.
				for (int i = 0; i < houses.Length; i++) s.Ui(houses[i], Image, "MapHouseButton").At(-400 + 100 * i, 100).Set("sceneId", houses[i]);
				// On returns to the CoverShoot house made in the loop, so GiftSymbolControl is
				// added there and sceneType is set on it. The CountTime path then resolves under
				// that house. Obj starts a new root outside the canvas.
				s.On("Canvas/CoverShoot").Add("GiftSymbolControl").Set("sceneType", "CoverShoot").Ui("CoverShoot/CountTime", "MapGiftCountTimeView").At(0, -80)
					.Obj("GameMapSceneManage", "Game.GameMapSceneManage").Set("m_DressupHouse", "Canvas/DressupPopShop").Set("m_ContestHouse", "Canvas/Contest");
			},
			["Contest"] = Contest,
			["Hairsalon"] = HairSalon,
			["Nail"] = Nail,
			["MakeupEyes"] = s => MakeupLineUp(s, "MakeupEyes"),
			["MakeupFace"] = s => MakeupLineUp(s, "MakeupFace"),
			["Makeup"] = s => Makeup(s.MainCamera(-0.06f, 1.57f, 0.81f).Set("localEulerAngles", new Vector3(0, 180, 0)).Ui("UIItem").At(380, 0), "Game.GameMakeupSceneManage"),
			["CoverShoot"] = CoverShoot,
			["Spa"] = Spa,
		};

		/// <summary>
		/// Type names that Add resolves through Runner.FindType.
		/// </summary>
		const string Button = "ZenmeNia.TallenorUINormalButton", Image = "UnityEngine.UI.Image";

		// A dress-up scene: the line-up, the item panel off to the right and the buttons.
		static void Dressup(Build s, string id)
		{
			// Each Set after Obj lands on the manager object. For each member, Set stops at the
			// first of its components that has a field or writable property of that name. A member
			// declared on both the manager and the UI control is therefore set on one of them
			// only.
			s.MainCamera().Ui("RightPanel").At(463, 0).Ui("RightPanel/Categories").At(-300, 300).Ui("RightPanel/Items").At(0, 150)
				.Ui("Back", Image, Button).At(-72, 300).Set("m_ButtonID", "Common_Back").Ui("Home", Image, Button).At(-440, 300).Set("m_ButtonID", "Common_Return")
				.Ui("Random", Image, Button).At(-440, -300).Set("m_ButtonID", "Dress_Romdom").Ui("right", Image, Button).At(440, -300)
				.Ui("UICollider", "UnityEngine.BoxCollider").At(362, 0).Set("size", new Vector3(300, 768, 10))
				.Obj("GameDressupSceneManage", "Game.GameDressupSceneManage", "ZenmeNia.TallenorDressupUIControl").Set("m_SceneID", id).Set("m_TapToPick", true)
				.Set("m_RightScorllBg", "Canvas/RightPanel").Set("backButton", "Canvas/Back").Set("homeButton", "Canvas/Home").Set("canvas", "Canvas")
				.Set("m_CategoryParent", "Canvas/RightPanel/Categories").Set("m_ItemParent", "Canvas/RightPanel/Items").Set("m_UICollider", "Canvas/UICollider");
		}

		// The hair salon: the line-up's buttons and hand, the head and panel colliders; under HairSalon (the scene's module,
		// manager and role control) the eight foam and water spots on her head, the tool tray above it (one tool shown at a
		// time) and the style panel, off to the right until shown.
		static void HairSalon(Build s)
		{
			// Path prefixes. Panel expands to "HairSalon/Side/Panel/".
			const string H = "HairSalon/", Panel = H + "Side/Panel/";
			// A second, orthographic camera tagged UICamera. orthographic and orthographicSize
			// have no field, so Set falls back to their properties. tag is found by walking up the
			// Camera's base types.
			s.MainCamera().Obj("Camera_UI", "UnityEngine.Camera").At(0, 0, -10).Set("orthographic", true).Set("orthographicSize", 5f).Set("tag", "UICamera")
				.Obj("HairRoot").At(0, 1.5f, 0).Ui("Left").At(-512, 300).Ui("Left/Map", Image, Button).At(65, 0).Set("m_ButtonID", "Common_Return")
				.Ui("Left/Select", Image, Button).At(-65, 0).Set("m_ButtonID", "Common_Back").Ui("Right").At(512, -300).Ui("Right/Next", Image, Button).At(-65, 0)
				.Set("m_ButtonID", "Common_Complete").Ui("Guide", Image).Ui("Head", "UnityEngine.BoxCollider").At(0, 210).Set("size", new Vector3(240, 200, 10))
				.Ui("UICollider", "UnityEngine.BoxCollider").At(362, 0).Set("size", new Vector3(300, 768, 10))
				.Ui("HairSalon", "HairsalonSceneModule", "Game.GameHairSalonScenceManager", "HairSalonRoleControl", "HairsalonRoleSelectControl").Set("m_SceneID", "Hairsalon")
				.Set("m_HairRoot", "HairRoot").Set("m_SelectButton", "Canvas/Left/Select").Set("m_MapButton", "Canvas/Left/Map").Set("m_NextButton", "Canvas/Right/Next")
				.Set("m_Guide", "Canvas/Guide").Ui(H + "Water", "HairsalonWaterControl");
			// Eight (x, y) pairs, one for each water spot: Spot1 is at (-50, 250), Spot2 at (0,
			// 270) and Spot8 at (25, 150).
			float[] spots = { -50, 250, 0, 270, 50, 250, -50, 200, 0, 210, 50, 200, -25, 150, 25, 150 };
			for (int i = 1; i <= 8; i++)
			{
				// Spots are numbered from 1, so Spot i reads its pair at indexes 2i-2 and 2i-1 of
				// spots.
				string spot = H + "Water/Spot" + i;
				// index carries the same 1-based number as the object's name.
				s.Ui(spot, "HairsalonWaterItem").At(spots[2 * i - 2], spots[2 * i - 1]).Set("index", i).Ui(spot + "/m_pao", Image).Ui(spot + "/m_water", Image);
			}
			// Each tool is inactive from the start, because its object is not a root and Off
			// deactivates it directly. Set after Off still targets that tool, because Off does not
			// move current. ScrollRect content needs the "Canvas/" prefix, because Ref resolves
			// paths from a root.
			s.Ui(H + "Tray", "HairSalonAllItemView", "HairSalonRotateControl").At(0, 330).Set("m_UIColldier", "Canvas/UICollider")
				.Ui(H + "Tray/Shampoo", Image, "HairSalonShampooView").Off().Ui(H + "Tray/Shower", Image, "HairSalonShowerView").Off().Set("m_Collider", "Canvas/Head")
				.Ui(H + "Tray/Shower/moveTarget").Off().Ui(H + "Tray/Shower/m_SplashPar", "UnityEngine.ParticleSystem").Set("playOnAwake", false)
				.Ui(H + "Tray/Dryer", Image, "HairSalonDirerView").Off().Set("m_Collider", "Canvas/Head").Ui(H + "Tray/Dryer/moveTarget").Off().Ui(H + "Tray/Dryer/m_MoveObj").Off()
				.Ui(H + "Tray/Comb", Image, "HairSalonCombView").At(360, 0).Off().Set("m_Collider", "Canvas/Head")
				.Ui(H + "Side").At(350, 0).Ui(H + "Side/Panel", "HairSalonUIControl").At(324, 0)
				.Ui(Panel + "Dress", Image, "HairSalonCategoryButton").At(-60, 300).Set("category", "HairDress").Ui(Panel + "Color", Image, "HairSalonCategoryButton").At(60, 300).Set("category", "HairColor")
				.Ui(Panel + "List", "ZenmeNia.TallenorScrollControl").At(0, -50).Ui(Panel + "List/m_GridGroup", "UnityEngine.UI.GridLayoutGroup")
				.Ui(Panel + "List/m_ScrollRect", "UnityEngine.UI.ScrollRect").Set("content", "Canvas/" + Panel + "List/m_GridGroup");
		}

		// A hairstyle or colour item of the style panel: its icon, the selected mark and the lock with the price.
		static void HairItem(Build p)
		{
			// On a prefab, Add and Set act on the prefab itself, while Ui always makes its objects
			// under the prefab's root.
			p.Add(Image).Ui("iconImage", Image).Ui("m_Selected", Image).Ui("State", "GameButtonStateControl");
		}
		// The nail salon: the line-up seen from afar, the hands seen up close (the wrist a little further), the bracelet
		// target at the left wrist; the buttons at the screen's edges, the panel off (two lists: categories and items), and
		// the manager on the UI over its guides.
		static void Nail(Build s)
		{
			// Prefix for Set's object paths into the panel. Make's paths omit it, because Ui
			// already starts at the canvas.
			const string L = "Canvas/NailPanel/";
			// Passed as Ui's params array, so each list object gets all three components.
			string[] List = { "UnityEngine.UI.ScrollRect", "UnityEngine.UI.GridLayoutGroup", "ZenmeNia.TallenorScrollControl" };
			// content, m_ScrollRect and m_GridGroup all point at the list object itself; Ref
			// returns that object's component of each field's type. The two m_... fields set twice
			// on NailScene are repeated after the Add of three more components. Set stops at the
			// first component holding the member, so the second pass can reach a different
			// component than the first did. BackgroundNear is a root, so Off only records it, and
			// BuildScene leaves it inactive.
			s.MainCamera(0, 1, -5).Obj("CameraFar").At(0, 1, -5).Obj("CameraNear").At(0, 0, -1).Obj("CameraBracelets").At(-0.1f, 0, -1.5f)
				.Obj("BackgroundFar").Obj("BackgroundNear").Off().Obj("BraceletsCollider").At(-0.2f, 0, 0)
				.Ui("Left").At(-512, 0).Ui("Left/Map", Image, Button).At(65, 300).Set("m_ButtonID", "Common_Return").Ui("Left/nail_select_role", Image, Button).At(-65, 300)
				.Ui("Right").At(512, 0).Ui("Right/Next", Image, Button).At(-65, -300).Set("m_ButtonID", "Common_Complete")
				.Ui("NailPanel").Off().Ui("NailPanel/nail_photo", Image, Button).At(-440, -180).Ui("NailPanel/NailStateButton", Image, "NailStateButton").At(-440, -300)
				.Ui("NailPanel/Categories", List).At(300, 0).Set("horizontal", false).Set("content", L + "Categories").Set("m_ScrollRect", L + "Categories").Set("m_GridGroup", L + "Categories")
				.Set("m_DragRootObj", L + "DragRoot")
				.Ui("NailPanel/ItemList", List).At(420, 0).Set("horizontal", false).Set("content", L + "ItemList").Set("m_ScrollRect", L + "ItemList").Set("m_GridGroup", L + "ItemList")
				.Set("m_DragRootObj", L + "DragRoot")
				.Ui("NailScene", "ZenmeNia.NailSceneModule", "Game.NailSceneManager").Set("m_BraceletsColliderRoot", "BraceletsCollider").Set("m_MapButton", "Canvas/Left/Map")
				.Add("NailRoleControl", "NailRoleSelectControl", "NailUIControl")
				.Set("m_BraceletsColliderRoot", "BraceletsCollider").Set("m_MapButton", "Canvas/Left/Map").Set("m_SelectButton", "Canvas/Left/nail_select_role")
				.Set("m_NextButton", "Canvas/Right/Next").Set("m_CameraNear", "CameraNear").Set("m_CameraFar", "CameraFar").Set("m_BackgroundNear", "BackgroundNear")
				.Set("m_BackgroundFar", "BackgroundFar").Set("m_Panel", "Canvas/NailPanel").Set("m_CategoryParent", L + "Categories").Set("m_ScrollControl", L + "ItemList")
				.Set("m_NailCamera", "CameraNear").Set("m_BraceletsCamera", "CameraBracelets")
				.Ui("NailScene/Guide", "NailGuideControl").Ui("NailScene/Guide/m_AccessoryGuide", "CCGuideCircle").Ui("NailScene/Guide/Hand", "ZenmeNia.CCGuideManager").Off();
		}

		// A nail item: its class and its lock.
		static void NailItem(Build p, string type) { p.Add(Image, type).Ui("m_Icon", Image).Ui("ItemLock", "GameButtonStateControl"); }
		// A makeup scene: the camera looks at her face (-z), the panel of tab and item lists, the face
		// areas of the clear tool and the scene's object (the makeup bindings first).
		static Build Makeup(Build s, string manager)
		{
			// Tag is a project component type added to each face collider, not a GameObject tag.
			const string Tag = "MakeupClearColliderTag", Box = "UnityEngine.BoxCollider";
			// Needs an existing "UIItem" under the canvas. Both callers make it before calling
			// here.
			foreach (string list in new[] { "Categories", "Items" })
			{
				// The Items list is at x -60 and Categories at x 90, both relative to UIItem.
				s.Ui("UIItem/" + list, "ZenmeNia.TallenorScrollControl").At(list == "Items" ? -60 : 90, 0).Ui("UIItem/" + list + "/m_GridGroup", "UnityEngine.UI.GridLayoutGroup")
					.Ui("UIItem/" + list + "/m_ScrollRect", "UnityEngine.UI.ScrollRect").Set("content", "Canvas/UIItem/" + list + "/m_GridGroup");
			}
			// The eye and cheek colliders mirror each other across x = 0. manager.Substring(5)
			// drops the first five characters: "Game.GameMakeupSceneManage" gives the root name
			// "GameMakeupSceneManage". The method returns with current on that manager, so callers
			// can keep chaining Set on it.
			return s.Ui("UICollider", Box).At(380, 0).Set("size", new Vector3(300, 768, 10)).Obj("Face/Eyes/EyeL", Box, Tag).At(0.035f, 1.6f, 0.13f).Set("size", new Vector3(0.05f, 0.03f, 0.02f)).Set("tag", "Eye")
				.Obj("Face/Eyes/EyeR", Box, Tag).At(-0.035f, 1.6f, 0.13f).Set("size", new Vector3(0.05f, 0.03f, 0.02f)).Set("tag", "Eye")
				.Obj("Face/CheekL", Box, Tag).At(0.07f, 1.52f, 0.13f).Set("size", new Vector3(0.06f, 0.05f, 0.02f)).Set("tag", "Cheek")
				.Obj("Face/CheekR", Box, Tag).At(-0.07f, 1.52f, 0.13f).Set("size", new Vector3(0.06f, 0.05f, 0.02f)).Set("tag", "Cheek")
				.Obj("Face/Mouth", Box, Tag).At(0, 1.46f, 0.13f).Set("size", new Vector3(0.07f, 0.03f, 0.02f)).Set("tag", "Mouth")
				.Obj("Face/Whole", Box, Tag).At(0, 1.55f, 0.135f).Set("size", new Vector3(0.25f, 0.3f, 0.01f)).Set("tag", "face")
				.Obj(manager.Substring(5), "Game.GameMakeupSceneModule", manager, "ZenmeNia.TallenorMakeupControl", "ZenmeNia.MakeupUIControl")
				.Set("m_CategoryScroll", "Canvas/UIItem/Categories").Set("m_ItemScroll", "Canvas/UIItem/Items").Set("m_UICollider", "Canvas/UICollider");
		}

		// MakeupEyes and MakeupFace: the line-up with the name buttons, the panel out to the right, home (line-up) and back (makeup) on the left, V (right) and the hints.
		static void MakeupLineUp(Build s, string id)
		{
			// The camera stands in front of her and turns 180° to face back along -z. The name
			// buttons are at x 155, 0 and -155. UIItem starts at x 700, the same as UIHidePos,
			// while UINormalPos is at 380.
			s.MainCamera(0, 1.6f, 2.15f).Set("localEulerAngles", new Vector3(0, 180, 0)).Ui("Names").Ui("Names/Mia", Image, Button).At(155, -250).Ui("Names/Tallenor", Image, Button).At(0, -250)
				.Ui("Names/Marry", Image, Button).At(-155, -250).Ui("Left").At(-512, 300).Ui("Left/Home", Image, Button).At(68, 0).Set("m_ButtonID", "Common_Return")
				.Ui("Left/Back", Image, Button).At(-72, -100).Set("m_ButtonID", "Common_Return").Ui("Right").At(512, -300).Ui("Right/right", Image, Button).At(-68, 0)
				.Ui("UIItem").At(700, 0).Ui("UINormalPos").At(380, 0).Ui("UIHidePos").At(700, 0).Ui("Hint/Hand", "MakeupGestureControl").Off().Ui("Guide", "MakeupGuideControl");
			// Hint paths gathered for m_Gesture. Convert turns the list into the field's array or
			// list type and resolves each string with Ref.
			var hints = new List<string>();
			// Made under the "Guide" object created on the line above, each starting inactive.
			foreach (string g in new[] { "m_EyeShadow", "m_EyeLine", "m_EyeLash", "m_Lip", "m_Cheek", "m_Patting", "m_Patting1", "m_EyeBrow" }) s.Ui("Guide/" + g).Off();
			for (int i = 0; i < 3; i++) { s.Ui("Gesture" + i).Off(); hints.Add("Canvas/Gesture" + i); }
			// Makeup returns on the manager object, so every Set in this chain writes to its
			// components.
			Makeup(s, "Game.GameMakeupFaceAndEyeSceneManage").Set("m_SceneID", id).Set("m_Gesture", hints).Set("m_Category", "Canvas/UIItem/Categories/m_GridGroup").Set("UIItem", "Canvas/UIItem")
				.Set("UINormalPos", "Canvas/UINormalPos").Set("UIHidePos", "Canvas/UIHidePos").Set("m_NameUI", "Canvas/Names").Set("m_HomeButton", "Canvas/Left/Home")
				.Set("m_BackUI", "Canvas/Left/Back").Set("m_VButton", "Canvas/Right/right");
		}

		// A main role's face parts (the model is blank art): head, eyelash, eye and eyebrow at her face.
		static void RoleFace(Build p)
		{
			// The head is scaled to 0.2 × 0.26 × 0.2 at y 1.458. The parts after it share one
			// scale and height.
			p.Obj("head", "UnityEngine.SkinnedMeshRenderer").At(0f, 1.458f, 0f).Set("localScale", new Vector3(0.2f, 0.26f, 0.2f));
			foreach (string part in new[] { "eyelash", "eye", "eyebrow" }) p.Obj(part, "UnityEngine.SkinnedMeshRenderer").At(0, 1.55f, 0).Set("localScale", new Vector3(0.25f, 0.3f, 0.25f));
		}

		// A makeup swatch: the drag button and its lock.
		static void MakeupItem(Build p)
		{
			// Add and Set act on the prefab itself, while Ui makes the State child under it.
			p.Add("MakeupDragButton").Ui("State", "GameButtonStateControl");
		}

		// The cover shoot: the camera and its three places, backdrop and curtains, the cover, four themes (1 and 3 locked behind a video),
		// the photo and its result button, the image editor (tabs, item list, photo, sticker layer, selection border and its handle, sure) and the manager.
		static void CoverShoot(Build s)
		{
			// Type name for the theme titles.
			const string Text = "UnityEngine.UI.Text";
			// photoBg is made first, so the camera control's photoBg reference can resolve to it.
			// m_CameraPos and m_CameraAngel are index-aligned, giving three places. Arrays whose
			// element type already matches the field are passed through unchanged by Convert.
			s.Obj("photoBg").At(0, 1, 5).MainCamera().Add("CoverShootCameraControl").Set("photoBg", "photoBg")
				.Set("m_CameraPos", new[] { new Vector3(0, 1, -10), new Vector3(0, 1.2f, -7), new Vector3(0.5f, 1.4f, -5) })
				.Set("m_CameraAngel", new[] { Vector3.zero, new Vector3(5, 0, 0), new Vector3(10, -10, 0) })
				.Obj("Curtain", "UnityEngine.MeshRenderer").At(0, 1, 4).Obj("NormalCurtain", "UnityEngine.MeshRenderer").At(0, 1, 4)
				.Ui("Cover", "CSCoverControl").Set("curtainGameobject", "Curtain").Set("normalCurtain", "NormalCurtain")
				.Set("m_PhotoCoverArray", new[] { "coverShoot/cover_00", "coverShoot/cover_01", "coverShoot/cover_02", "coverShoot/cover_03" })
				.Ui("Cover/m_Nomal_Bg", Image).Ui("Cover/m_SelectedCover", Image).Off()
				.Ui("Photo", "CoverShootPhotoView").At(350, 150).Ui("Photo/m_Photo", Image).Off().Ui("Result", Image, "CSResultItem").At(350, -150);
			// Theme names, indexed like coverIndex.
			string[] themes = { "Casual", "Party", "Sport", "Street" };
			for (int i = 0; i < 4; i++)
			{
				string t = "Themes/Theme" + i;
				// The themes sit at x -300, -100, 100 and 300. needLock is true for odd i, which
				// are Theme1 and Theme3.
				s.Ui(t, Image, "CSStartItem").At(-300 + 200 * i, -300).Set("coverIndex", i).Set("itemId", themes[i]).Set("needLock", i % 2 == 1)
					.Ui(t + "/selected", Image).Ui(t + "/select_normal", Image).Ui(t + "/title", Text).Ui(t + "/ItemLock", "GameButtonStateControl").At(0, -50);
			}
			// Prefix for the editor's left panel, used by both Ui and Set paths.
			const string Panel = "Editor/m_LeftItemPanel/";
			// sizeDelta goes to the RectTransform that Ui gives every canvas object. The sticker
			// layer's collider matches the panel's 500 × 600.
			s.Ui("Editor", "ImageEditorPopup").Ui("Editor/stickerPanel").At(-150, 0).Set("sizeDelta", new Vector2(500, 600))
				.Ui("Editor/stickerPanel/stickerLayer", "UnityEngine.BoxCollider").Set("size", new Vector3(500, 600, 10))
				.Ui("Editor/mSelectBorder", Image).Ui("Editor/mSelectBorder/Handle", Image, "BoaderDragControl").At(60, -60)
				.Ui("Editor/goldPanel", "Game.GameGlodControl").At(-440, 330).Ui("Editor/funsPanel", "Game.GameFansControl").At(-300, 330)
				.Ui(Panel + "CoverTab", Image, "ImageEditorCategoryButton").At(-100, 300).Set("m_Category", "Cover").Set("defaultSelect", true)
				.Ui(Panel + "DecTab", Image, "ImageEditorCategoryButton").At(0, 300).Set("m_Category", "Dec")
				.Ui(Panel + "StickerTab", Image, "ImageEditorCategoryButton").At(100, 300).Set("m_Category", "Sticker")
				.Ui(Panel + "Scroll", "ZenmeNia.TallenorScrollControl").Ui(Panel + "Scroll/m_GridGroup", "UnityEngine.UI.GridLayoutGroup").Set("sizeDelta", new Vector2(300, 0))
				.Ui(Panel + "Scroll/View", "UnityEngine.UI.ScrollRect").Set("content", "Canvas/" + Panel + "Scroll/m_GridGroup")
				.Ui("Editor/sureButton", Image, Button).At(440, -300).Obj("GameCoverShootSceneManage", "Game.GameCoverShootSceneManage").Set("m_SceneID", "CoverShoot");
		}

		// The spa: three girls, the shower nozzle (its showerhead's forward axis points at the face while it is held), the camera with the
		// particles, the return/home/next buttons, the category column on the right, the guides and the scene manager with the tool tray.
		static void Spa(Build s)
		{
			// cellSize lands on the GridLayoutGroup, because that is the current object. On then
			// returns to the Scroll object so that content is set on its ScrollRect. Both guides
			// start inactive under the canvas.
			s.MainCamera(0.28f, 1.29f, 1.53f).Set("localEulerAngles", new Vector3(5.5f, -180f, 0f)).Add("SpaParticleControl")
				.Obj("Nozzle", "GameSpaNozzleItemView", "UnityEngine.BoxCollider").At(-0.6f, 1.097f, 0.381f).Set("size", Vector3.one * 0.08f)
				.Obj("Nozzle/Showerhead", "ZenmeNia.TallenorMakeupShowerhead").Set("localEulerAngles", new Vector3(5.5f, 13f, 0f))
				.Ui("Left").At(-512, 0).Ui("Left/Home", Image, Button).At(68, 300).Set("m_ButtonID", "Common_Return")
				.Ui("Left/Back", Image, Button).At(-72, 300).Set("m_ButtonID", "Common_Return").Ui("Right").At(512, 0).Ui("Right/Next", Image, Button).At(72, 300).Set("m_ButtonID", "Common_Complete")
				.Ui("Right/bg_Category").At(85, 0).Ui("Right/bg_Category/UICollider", "UnityEngine.BoxCollider").Set("size", new Vector3(184, 768, 10))
				.Ui("Right/bg_Category/Scroll", "ZenmeNia.TallenorScrollControl", "UnityEngine.UI.ScrollRect").Ui("Right/bg_Category/Scroll/m_GridGroup", "UnityEngine.UI.GridLayoutGroup")
				.Set("cellSize", new Vector2(150, 150)).On("Canvas/Right/bg_Category/Scroll").Set("content", "Canvas/Right/bg_Category/Scroll/m_GridGroup")
				.Ui("PimpleGuide", "SpaGuide").Off().Ui("PouchGuide", "SpaGuide").Off();
			// Seven icons 30 px apart, from x -90 to 90.
			for (int i = 0; i < 7; i++) s.Ui("PimpleGuide/Icon" + i, Image).At(-90 + 30 * i, 300);
			// Two icons, at x -40 and 40.
			for (int i = 0; i < 2; i++) s.Ui("PouchGuide/Icon" + i, Image).At(-40 + 80 * i, 300);
			// A LINQ sequence is accepted as well as an array: Convert enumerates it and builds
			// the field's collection from the paths.
			s.On("Canvas/PimpleGuide").Set("m_Icons", Enumerable.Range(0, 7).Select(i => "Canvas/PimpleGuide/Icon" + i))
				.On("Canvas/PouchGuide").Set("m_Icons", new[] { "Canvas/PouchGuide/Icon0", "Canvas/PouchGuide/Icon1" });
			// Three roots under "Girls". Each girl's guide fields point at the two guide objects
			// made above.
			for (int i = 1; i <= 3; i++) s.Obj("Girls/Girl" + i, "SpaCharacterControl").Set("m_PimpleGuide", "Canvas/PimpleGuide").Set("m_PouchGuide", "Canvas/PouchGuide");
			// Each path in m_CharacterControl resolves to the SpaCharacterControl component of
			// that girl, through Ref's GetComponent.
			s.Ui("Spa", "Game.SpaSceneManager").Set("m_CharacterControl", new[] { "Girls/Girl1", "Girls/Girl2", "Girls/Girl3" }).Set("bg_Category", "Canvas/Right/bg_Category")
				.Set("backButton", "Canvas/Left/Back").Set("homeButton", "Canvas/Left/Home").Set("nextButton", "Canvas/Right/Next")
				.Ui("Spa/Plant", "SpaPlantControl").At(-662, -100).Set("m_ShowOffset", new Vector3(300, 0, 0))
				.Ui("Spa/Category", "SpaCategoryControl").Set("m_UICollider", "Canvas/Right/bg_Category/UICollider").Set("UICamera", "Canvas/UICamera");
		}

		// A spa tool tray: each tool (name, class, step) in a row; the tool's icon follows the pointer; progress bars start hidden.
		static void SpaPlant(Build p, params string[] tools)
		{
			// tools is read in triples (name, class, category); its length is expected to be a
			// multiple of three.
			for (int i = 0; i < tools.Length; i += 3)
			{
				string t = tools[i];
				// The y position uses integer arithmetic: the first triple (i 0) is at 150 and the
				// second (i 3) at 150 - 300 / 3 = 50.
				p.Ui(t, tools[i + 1]).At(0, 150 - 100 * i / 3).Set("m_category", tools[i + 2]).Ui(t + "/m_Progress", Image).Off().Ui(t + "/m_ProcessImage", Image).Off();
			}
		}

		// A spa tray the pieces are put back into: two slots; it slides up from below.
		static void SpaTray(Build p)
		{
			// Self returns to the prefab after making the slots, so the fields below are set on
			// SpaTrayView. The start and end positions are the same, -600 below the target at
			// -250.
			p.Add("SpaTrayView").Ui("Slot0").At(-100, 0).Ui("Slot1").At(100, 0).Self().Set("m_IconPosTranses", new[] { "Slot0", "Slot1" })
				.Set("m_StartPos", new Vector3(0, -600, 0)).Set("m_TartetPos", new Vector3(0, -250, 0)).Set("m_EndPos", new Vector3(0, -600, 0));
		}

		// The daily bonus popup: help text, the three buttons, six gift boxes and the five days of the streak.
		static void DailyBouns(Build p)
		{
			// Type name for the help text and coin counts.
			const string Text = "UnityEngine.UI.Text";
			p.Add("DailyBounsPopupView").Set("m_PopupKey", "DailyBouns").Ui("BackGround").Ui("BackGround/HelpPanel").At(0, 200).Ui("BackGround/HelpPanel/HelpText", Text)
				.Ui("BackGround/HaveDone", Image, Button).At(-200, -250).Ui("BackGround/OpenAllItem", Image, Button).At(0, -250).Ui("BackGround/MoreAward", Image, Button).At(200, -250)
				.Ui("BackGround/Close", Image, Button).At(450, 330).Set("m_ButtonID", "Popup_Close");
			// Paths to the gift boxes, collected for giftItems below.
			var gifts = new List<string>();
			for (int i = 1; i <= 6; i++)
			{
				string g = "BackGround/Gift" + i;
				gifts.Add(g);
				// Six boxes 150 px apart, from x -375 to 375. The paths are relative to the
				// prefab, as Ref resolves them under it.
				p.Ui(g, Image, "DailyRewardItemView").At(-375 + 150 * (i - 1), 0).Set("GiftBoxAnim", new[] { "gift_open_1", "gift_open_2", "gift_open_3", "gift_open_4" })
					.Ui(g + "/gifticon", Image).Ui(g + "/AwardIcon", Image).Ui(g + "/AwardIcon/coinNum", Text);
			}
			// Five days 180 px apart, from x -360 to 360. DayIndex counts from 1.
			for (int d = 1; d <= 5; d++) p.Ui("BackGround/Day" + d, "DailyBounsProgressView").At(-360 + 180 * (d - 1), 120).Set("DayIndex", d).Ui("BackGround/Day" + d + "/completeSymbol", Image);
			// Self is needed because current is on the last Day's completeSymbol. Without it,
			// these fields would be looked for there.
			p.Self().Set("mHelpTextPanel", "BackGround/HelpPanel").Set("mHelpText", "BackGround/HelpPanel/HelpText").Set("mHaveDoneButton", "BackGround/HaveDone")
				.Set("mOpenAllBoxButton", "BackGround/OpenAllItem").Set("mShowRvButton", "BackGround/MoreAward").Set("closeBtn", "BackGround/Close").Set("giftItems", gifts);
		}

		// The contest: walk paths, the stage's cameras and the runway's tap game; the cards, counters, vote and results on the canvas.
		static void Contest(Build s)
		{
			// The paths are made first so that the Set calls below can resolve their point names.
			// A runs 2, 1.7, 1.4, 1.1 on x; B runs -2, -1.7, -1.4, -1.1; Exit runs 0, 0.5, 1, 1.5.
			string[] a = WalkPath(s, "A", 2f, -0.3f), b = WalkPath(s, "B", -2f, 0.3f), exit = WalkPath(s, "Exit", 0f, 0.5f);
			// Vote and Result are under the canvas, so Off deactivates them directly. m_Sprites
			// are names that Convert loads as assets when the field's elements are asset types.
			s.MainCamera(0f, 1.5f, -4f).Obj("Lights", "Game.GameContestLightControl")
				.Ui("ChooseEvent", "Game.GameContestChooseEventControl").Ui("ChooseEvent/m_ChooseBG", Image)
				.Ui("Gold", Image, "Game.GameGlodControl").At(-400, 340).Ui("Fans", Image, "Game.GameFansControl").At(400, 340)
				.Ui("Vote", "Game.GameVoteControl").Off().Ui("Vote/VoteNextBtn", Image, "Game.GameVoteNextButton").At(400, -300)
				.Ui("Vote/VoteA", Image, Button).At(250, -150).Ui("Vote/VoteB", Image, Button).At(-250, -150).Ui("Vote/VS", "GameVoteVS")
				.Ui("Vote/StatusBar", "GameVoteStatusBar").Ui("Result", "Game.GameContestResultControl").Off().Set("m_Sprites", new[] { "num_3", "num_2", "num_1" })
				.Ui("Result/m_Talk", "Game.GameVoteTalk").Ui("Result/m_ResultTalk", "Game.GameVoteTalk").Ui("Result/m_RankView", "Game.GameContestRankView")
				.Ui("Result/m_ResultCamera", "Game.GameCameraAniControl").Ui("Result/m_SceneMake").Off().Ui("Result/m_ResultFlowerEffect").Off()
				.On("Canvas/Vote").Set("m_VoteAButton", "Canvas/Vote/VoteA").Set("m_VoteBButton", "Canvas/Vote/VoteB");
			// One status object per salon under Result, each tagged with its salon name.
			foreach (string salon in new[] { "SPA", "Nail", "Hair", "Makeup", "Dressup" }) s.Ui("Result/" + salon, "Game.GameContestResultSceneStatus").Set("m_SceneStatusType", salon);
			for (int i = 1; i <= 5; i++) s.Ui("Vote/StatusBar/Star" + i, Image);
			// On returns to StatusBar, which is not current after the stars were made.
			s.On("Canvas/Vote/StatusBar").Set("m_Stars", Enumerable.Range(1, 5).Select(i => "Canvas/Vote/StatusBar/Star" + i).ToArray());
			// m_MainCameraParent resolves to the "Main Camera" root made by MainCamera.
			s.Obj("GameContestSceneManage", "Game.GameContestSceneManage").Set("m_SceneID", "Contest").Set("m_MainCameraParent", "Main Camera");
			for (int i = 1; i <= 3; i++)
			{
				// Names are built per character: i 2 gives CharacterPlay02WalkTrans and
				// m_CharacterPlay02ResultStartPathTrans. All of them are set on the manager, which
				// is still current.
				s.Set("CharacterPlay0" + i + "WalkTrans", exit).Set("m_CharacterPlay0" + i + "ResultStartPathTrans", a);
				foreach (string side in new[] { "A", "B" })
				{
					string[] path = side == "A" ? a : b;
					// The vote start, vote end and result start of each side all use the same
					// four-point path.
					s.Set("m_Character" + side + "Play0" + i + "VoteStartPathTrans", path).Set("m_Character" + side + "Play0" + i + "VoteEndPathTrans", path)
						.Set("m_Character" + side + "Play0" + i + "ResultStartPathTrans", path);
				}
			}
			// These Obj calls move current away from the manager, which is why every manager Set
			// comes before this loop.
			foreach (string cam in new[] { "Enter", "End", "Pose", "Walk01", "Walk02", "Walk03", "Walk04", "Walk05", "Result01" })
			{
				// "GameContestSceneManage" is found among the roots by name, so each camera is
				// made as its child.
				s.Obj("GameContestSceneManage/m_" + cam + "Camera", "Game.GameCameraAniControl");
			}
			// Three starting points, at x -1, 0 and 1.
			for (int i = 1; i <= 3; i++) s.Obj("GameContestSceneManage/CharacterPlay0" + i + "InitTrans").At(i - 2, 0f, 0f);
			// 10 / 768 is about 0.013, which makes 768 canvas units span 10 world units.
			s.Obj("GameContestSceneManage/MiniGame", "UnityEngine.Canvas", "Game.GameNoteMiniGameControl").Set("localScale", Vector3.one * (10f / 768)).Set("m_GoldTrans", "Canvas/Gold").Set("m_FansTrans", "Canvas/Fans");
		}

		// Four points of a walk path (one bezier group), half a unit apart along x from (x, 0, -1.5).
		static string[] WalkPath(Build s, string name, float x, float step)
		{
			var points = new string[4];
			for (int i = 0; i < 4; i++)
			{
				// The first part, "Paths", is found or made as a root. The point is its child.
				points[i] = "Paths/" + name + i;
				s.Obj(points[i]).At(x + i * step, 0f, -1.5f);
			}
			// The paths are returned for use as Set values.
			return points;
		}

		// A popup that reports its key when its Close button closes it.
		static Build Popup(Build p, string type, string key)
		{
			// Returns with current on Close, yet a later Ui call still makes its object under the
			// prefab root.
			return p.Add(type).Set("m_PopupKey", key).Ui("Close", Image, Button).Set("m_ButtonID", "Popup_Close");
		}

		// A runway tap target (under `under`): the button, its ring (from 1.5 wide, shrinking while it shows) and the grade pictures, hidden until graded.
		static void Tap(Build p, string under)
		{
			// under is "" or a button folder such as "mDanceButton1/". The ring starts at 1.5
			// scale, and raycastTarget false keeps it from catching pointer hits meant for the
			// button.
			p.Ui(under + "mButtonObj", Image, "UnityEngine.CanvasGroup").Ui(under + "Image - Button - BG", Image).Set("localScale", new Vector3(1.5f, 1.5f, 1f)).Set("raycastTarget", false);
			// The four grade objects start inactive.
			foreach (string grade in new[] { "Perfect", "Good", "Cool", "Miss" }) p.Ui(under + "mScore" + grade).Off();
		}

		// The double tap target: two buttons, each with its ring, grades, trail and burst.
		static void DoubleTap(Build p)
		{
			string[] buttons = { "mDanceButton1/", "mDanceButton2/" };
			foreach (string b in buttons)
			{
				// The folder object must exist before Tap makes children under it, because Make
				// finds each parent by name.
				p.Ui(b.TrimEnd('/'));
				Tap(p, b);
				// A trail and a burst per button, under its folder.
				p.Ui(b + "mTralling", "UnityEngine.ParticleSystem").Ui(b + "mBoom", "UnityEngine.ParticleSystem");
			}
			// On("") returns to the prefab itself, so the fields below are set on
			// DanceSceneDoubleButton.
			p.On("").Set("mButton1Obj", "mDanceButton1/mButtonObj").Set("mButton2Obj", "mDanceButton2/mButtonObj");
			foreach (string field in new[] { "mScorePerfect", "mScoreGood", "mScoreCool", "mScoreMiss", "mTralling", "mBoom" })
			{
				// Each field gets a two-element array, for example mBoom gets
				// "mDanceButton1/mBoom" and "mDanceButton2/mBoom".
				p.Set(field, buttons.Select(b => b + field).ToArray());
			}
		}

		// Prefab path (or its file name, or "folder/*" for any prefab of a folder) → what the blank prefab carries: Add/Set on the prefab itself, Obj/Ui for its children.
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
			["PhotoItemButton"] = p => p.Add(Image, "PhotoItemButton").Ui("m_Icon", Image).Ui("ItemLock", "GameButtonStateControl"),
			["PhotoStickerItemButton"] = p => p.Add(Image, "PhotoStickerItemButton").Ui("m_Icon", Image).Ui("ItemLock", "GameButtonStateControl"),
			["sticker"] = p => p.Add("UnityEngine.RectTransform", Image, "StickerDragButton"),
			["CoinGround"] = p => p.Add("DailyRewardCoinView").Ui("coin1", Image).Ui("coin2", Image).Ui("coin3", Image).Ui("coin4", Image).Ui("coin5", Image)
				.Self().Set("Allcoins", new[] { "coin1", "coin2", "coin3", "coin4", "coin5" }),
			["contest_event_item"] = p => p.Add(Image, "Game.GameContestEventItemView").Ui("m_LockIcon", Image),
			["Panel_ContestChooseScene"] = p => Popup(p, "Game.GameContestChooseScenePopup", "ContestChooseScene").Ui("Ready", Image, Button)
				.Ui("DressupPopShop", Image, Button).Ui("MakeupEyes", Image, Button).Ui("Hairsalon", Image, Button),
			["Panel_HowToPlay"] = p => Popup(p, "ZenmeNia.TallenorGenericPopupBase", "HowToPlay"),
			["Panel_ContestResult"] = p => Popup(p, "Game.GameContestResultPopup", "ContestResultPop"),
			["Panel_SpecialOffer"] = p => Popup(p, "ZenmeNia.TallenorGenericPopupBase", "ContestSpecialOffer"),
			["Panel_RateUSPop"] = p => Popup(p, "ZenmeNia.TallenorGenericPopupBase", "Rateus"),
			["Catwalk_Button_Heart"] = p => Tap(p.Add("DanceSceneButton"), ""),
			["Catwalk_Button_One"] = p => Tap(p.Add("DanceSceneButton"), ""),
			["Catwalk_Button_Photo"] = p => Tap(p.Add("DanceSceneCameraButton").Set("m_ButtonType", "DanceButton_Camera"), ""),
			["Catwalk_Button_Double"] = p => DoubleTap(p.Add("DanceSceneDoubleButton")),
			["hair_button_dress"] = HairItem,
			["hair_button_color"] = HairItem,
			["hair/blow_hair"] = p => p.Add("HairMoveAnimationControl"),
			["hair/blow_water"] = p => p.Add("HairMoveAnimationControl", "HairSalonDyeWaterHideControl"),
			["hair/drop_water"] = p => p.Ui("img", Image).Self().Set("imgRect", "img"),
			["hairParticle"] = p => p.Set("playOnAwake", false),
			["NailShapeButton"] = p => NailItem(p, "Game.NailShapeButton"),
			["NailPolishButton"] = p => { NailItem(p, "NailPolishButton"); p.Ui("Tool").Off().Ui("Tool/m_Tool", Image).Self().Set("m_Tool", "Tool/m_Tool"); },
			["NailPatternButton"] = p => NailItem(p, "Game.NailPatternButton"),
			["NailRhinestoneButton"] = p => NailItem(p, "Game.NailRhinestoneButton"),
			["NailringButton"] = p => NailItem(p, "Game.NailRingButton"),
			["NailAccessoryButton"] = p => NailItem(p, "Game.NailAccessoryButton"),
			["NailClearButton"] = p => p.Add(Image, "Game.NailClearButton"),
			["NailCategoryButton"] = p => p.Set("m_EnableMove", false),
			["nail_guide"] = p => p.Add("CCGuideCircle"),
			["Particle_nail_star_001"] = p => p.Add("ParticleAutoDestory"),
			["Particle_nail_star_002"] = p => p.Add("ParticleAutoDestory"),
			["nail/collider/*"] = p => p.Obj("mesh", "UnityEngine.SkinnedMeshRenderer"),
			["nail_shot"] = p => p.Add("NailShotView").Set("m_PopupKey", "nail_shot").Ui("m_Picture", Image).Ui("Save", Image, Button).Set("m_ButtonID", "Popup_Save"),
			["role/Mia"] = RoleFace,
			["role/Tallenor"] = RoleFace,
			["role/Marry"] = RoleFace,
			["prefabs/Makeup_Category"] = p => p.Add("ZenmeNia.TallenorMakeupCategoryButton").Set("m_EnableMove", false),
			["prefabs/Makeup_Item_Cheek"] = MakeupItem, ["prefabs/Makeup_Item_Eyebrow"] = MakeupItem, ["prefabs/Makeup_Item_EyeColor"] = MakeupItem,
			["prefabs/Makeup_Item_EyeLash"] = MakeupItem, ["prefabs/Makeup_Item_EyeLine"] = MakeupItem, ["prefabs/Makeup_Item_EyeShadow"] = MakeupItem,
			["prefabs/Makeup_Item_Lipgloss"] = MakeupItem, ["prefabs/Makeup_Item_Lipstick"] = MakeupItem, ["prefabs/Makeup_Item_Painting"] = MakeupItem,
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
			// Unknown names return false.
			Action<Build> make;
			if (!Scenes.TryGetValue(name, out make)) return false;
			// A null prefab makes the paths scene roots instead of children of a prefab.
			var b = new Build(null);
			make(b);
			// All roots are still inactive when Fill runs, so the fill happens before any Awake.
			SceneFile.Fill(b.roots.ToArray());
			foreach (GameObject r in b.roots)
			{
				// Roots recorded by Off stay inactive. Objects below a root were deactivated by
				// Off directly and stay so.
				if (!b.off.Contains(r)) r.SetActive(true);
			}
			return true;
		}

		// Resources.PrefabMade.
		public static void PrefabMade(string path, GameObject go)
		{
			Action<Build> make;
			// Lookup order: the full path first, then the bare file name. For example,
			// "hair/blow_hair" matches its own entry, while "prefabs/GameLoading" would fall back
			// to "GameLoading".
			if (Prefabs.TryGetValue(path, out make) || Prefabs.TryGetValue(Path.GetFileName(path), out make)) make(new Build(go));
			else if (Prefabs.TryGetValue(Path.GetDirectoryName(path) + "/*", out make)) make(new Build(go));
			// Fill runs whether or not any entry matched.
			SceneFile.Fill(go);
		}
	}

	// Makes a scene's or a prefab's objects; each call acts on the last object made (at first the prefab itself).
	public class Build
	{
		/// <summary>
		/// Null when building a scene. Otherwise every path is relative to this prefab.
		/// </summary>
		readonly GameObject prefab;
		/// <summary>
		/// Scene roots made by this build, all kept inactive until BuildScene wakes them.
		/// </summary>
		internal readonly List<GameObject> roots = new List<GameObject>();
		/// <summary>
		/// Roots that Off marked to stay inactive.
		/// </summary>
		internal readonly List<GameObject> off = new List<GameObject>();
		/// <summary>
		/// Object that Add, Set, At and Off act on. Obj, Ui, Self and On move it.
		/// </summary>
		GameObject current;

		public Build(GameObject prefab) { this.prefab = current = prefab; }

		// An object at path (missing parents made blank) carrying the named components (project or engine types).
		public Build Obj(string path, params string[] types) { return Make(path, false, types); }
		// The same with a RectTransform, under the scene's "Canvas" root or in the prefab.
		public Build Ui(string path, params string[] types) { return Make(path, true, types); }

		public Build MainCamera(float x = 0f, float y = 1f, float z = -10f)
		{
			// Obj leaves the camera as current, so tagging it and chaining Set on it both apply to
			// the camera.
			Obj("Main Camera", "UnityEngine.Camera").At(x, y, z);
			current.tag = "MainCamera";
			return this;
		}

		// Back to the prefab itself: Add and Set act on it again.
		public Build Self() { current = prefab; return this; }

		/// <summary>
		/// Sets a local position, so a child's coordinates are relative to its parent.
		/// </summary>
		public Build At(float x, float y, float z = 0f) { current.transform.localPosition = new Vector3(x, y, z); return this; }
		/// <summary>
		/// A root cannot be deactivated here, because it is already inactive and BuildScene would
		/// reactivate it. It is recorded instead.
		/// </summary>
		public Build Off() { if (roots.Contains(current)) off.Add(current); else current.SetActive(false); return this; }
		// Goes back to an object made before (a path as Set takes it; "" is the prefab itself), to set more on it.
		public Build On(string path) { current = path == "" ? prefab : (GameObject)Ref(path, typeof(GameObject)); return this; }

		public Build Add(params string[] types)
		{
			foreach (string name in types)
			{
				// Null when the type is not in the build; FindType logs that.
				Type t = Runner.FindType(name);
				// A project class replaces the base class the prefab was loaded as.
				foreach (Component b in current.GetComponents<MonoBehaviour>().Where(c => c.GetType() != t && c.GetType().IsAssignableFrom(t))) Object.DestroyImmediate(b);
				// Adds the type at most once: a type already present is not added again.
				if (t != null && !current.GetComponents<Component>().Any(c => c.GetType() == t)) current.AddComponent(t);
			}
			return this;
		}

		// Sets a field (or property) of the current object's components; strings name objects of this build or assets, lists convert.
		public Build Set(string member, object value)
		{
			// Components are tried from the end of GetComponents' list. The first one that has the
			// member receives the value, and the method returns.
			foreach (Component c in current.GetComponents<Component>().Reverse())
			{
				for (Type t = c.GetType(); t != null; t = t.BaseType)
				{
					// DeclaredOnly together with the BaseType walk reaches private fields declared
					// on base classes, which GetField on the derived type alone does not return.
					const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
					FieldInfo f = t.GetField(member, all);
					// A field is preferred over a property of the same name.
					PropertyInfo p = f == null ? t.GetProperty(member, all) : null;
					if (f != null) { f.SetValue(c, Convert(value, f.FieldType)); return this; }
					// A read-only property is skipped, and the search goes on up the hierarchy and
					// through the other components.
					if (p != null && p.CanWrite) { p.SetValue(c, Convert(value, p.PropertyType)); return this; }
				}
			}
			// A member found nowhere is only logged; the chain goes on.
			Debug.LogWarning("player: no field " + member + " on " + current.name);
			return this;
		}

		Build Make(string path, bool ui, string[] types)
		{
			// Ui on a prefab without a RectTransform gives it one, but only while the prefab has
			// no children.
			if (ui && prefab != null && !(prefab.transform is RectTransform) && prefab.transform.childCount == 0) prefab.AddComponent<RectTransform>();
			// Scene Ui paths start under the "Canvas" root, which is made on first use; scene Obj
			// paths start at no parent.
			Transform parent = prefab != null ? prefab.transform : (ui ? Root("Canvas", true) : null);
			string[] parts = path.Split('/');
			// In a scene, the first part is found or made as a root by Root. Each later part, and
			// every part in a prefab, is looked up with Transform.Find under the one before.
			for (int i = 0; i < parts.Length - 1; i++) parent = parent == null ? Root(parts[i], false) : parent.Find(parts[i]);
			GameObject go = SceneFile.NewObject(parts[parts.Length - 1], parent, ui);
			// New roots start inactive and are listed, so their components wake only when
			// BuildScene activates them.
			if (parent == null) { go.SetActive(false); roots.Add(go); }
			current = go;
			// Components are added after current moves, so they go onto the new object.
			return Add(types);
		}

		Transform Root(string name, bool canvas)
		{
			// Roots are reused by name, so "Paths/A0" and "Paths/A1" share one "Paths" root.
			GameObject r = roots.FirstOrDefault(x => x.name == name);
			if (r != null) return r.transform;
			// "Canvas" is made through SceneFile.MakeCanvas; any other root is a blank object.
			r = canvas ? SceneFile.MakeCanvas(name).gameObject : SceneFile.NewObject(name, null, false);
			r.SetActive(false);
			roots.Add(r);
			return r.transform;
		}

		object Convert(object v, Type type)
		{
			// Null and values already of the target type pass through unchanged.
			if (v == null || type.IsInstanceOfType(v)) return v;
			// Enums are parsed from the value's text, for example "DanceButton_Camera".
			if (type.IsEnum) return Enum.Parse(type, v.ToString());
			// A string for an engine-object field is a reference, resolved by Ref.
			if (typeof(Object).IsAssignableFrom(type) && v is string) return Ref((string)v, type);
			// Any non-string sequence (array, List, LINQ query) is buffered so it can be counted
			// and indexed.
			List<object> items = v is IEnumerable && !(v is string) ? ((IEnumerable)v).Cast<object>().ToList() : null;
			if (items != null && type.IsArray)
			{
				Array a = Array.CreateInstance(type.GetElementType(), items.Count);
				// Each element is converted in turn, so an array of paths becomes an array of
				// components or objects.
				for (int i = 0; i < items.Count; i++) a.SetValue(Convert(items[i], type.GetElementType()), i);
				return a;
			}
			if (items != null && type.IsGenericType && typeof(IList).IsAssignableFrom(type))
			{
				// A generic list type such as List<T> is created empty and filled with converted
				// elements of T.
				var list = (IList)Activator.CreateInstance(type);
				foreach (object o in items) list.Add(Convert(o, type.GetGenericArguments()[0]));
				return list;
			}
			// Any other value goes through invariant-culture ChangeType, for example the int 0 for
			// a float field becomes 0f.
			return System.Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
		}

		// An object of this build by path (its GameObject or component), else an asset by Resources.
		Object Ref(string path, Type type)
		{
			// Assets are loaded with Resources. Only GameObject and Component types are looked up
			// in the build.
			if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return Resources.Load(path, type);
			// Splits off the root name only: "Canvas/Left/Map" gives "Canvas" and "Left/Map".
			string[] parts = path.Split(new[] { '/' }, 2);
			// In a scene, Root finds the named root, or makes it when missing. Canvas is built as
			// a canvas.
			Transform t = prefab != null ? prefab.transform.Find(path) : Root(parts[0], parts[0] == "Canvas");
			if (prefab == null && parts.Length > 1) t = t.Find(parts[1]);
			// The GameObject itself, or its component of the field's type.
			return type == typeof(GameObject) ? (Object)t.gameObject : t.GetComponent(type);
		}
	}
}
