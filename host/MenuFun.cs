// Menu3.0 panes: the slot machine (three wheels), the daily login reward book, the daily kill
// tasks book and the gallery, with the menu buttons that open them.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildFunPanes(GameObject menu)
		{
			var mc = menu.GetComponent<MenuController>();
			mc.SlotController = Slots(menu, mc);
			mc.dailyRewardController = DailyReward(menu);
			mc.dailyTaskContoller = DailyTasks(menu, mc);
			mc.DailyTask = mc.dailyTaskContoller.gameObject;
			mc.GalleryController = Gallery(menu, mc);
		}

		// The slot pane (shown by SetActive): per wheel a drum, a paid spin (5, 10, 15 gold), a free
		// daily spin and a video spin.
		static GameObject Slots(GameObject menu, MenuController mc)
		{
			var slots = Kit.Add<SlotController>("Slots", menu, false, 10);
			var item = Kit.Prefab<RewardItem>("RewardItem", slots.gameObject);
			item.Infini.SetActive(false);
			for (int w = 1; w <= 3; w++)
			{
				var wheel = Kit.Obj("Wheel" + w, slots.gameObject);
				var drum = Kit.Obj("Drum", wheel).AddComponent<DrumController>();
				drum.slotController = slots;
				drum.upperBarcontroller = mc.upperBarcontroller;
				drum.RewardItemPrefab = item.gameObject;
				drum.Weel = w;
				drum.SpinFade = Kit.Obj("SpinFade", wheel);
				drum.SpinFade.AddComponent<MeshRenderer>();
				Kit.Wire(drum);
				var spin = Kit.Obj("SpinButton", wheel).AddComponent<SpinButton>();
				spin.drumController = drum;
				spin.upperBarcontroller = mc.upperBarcontroller;
				spin.popupController = mc.popupController;
				spin.Gold = 5 * w;
				spin.Price = Kit.Text("Price", spin.gameObject);
				Kit.Obj("FreeSpinButton", wheel).AddComponent<FreeSpinButton>().drumController = drum;
				Kit.Obj("VideoSpinButton", wheel).AddComponent<VideoSpinButton>().drumController = drum;
			}
			var button = Kit.Obj("SlotButton", menu).AddComponent<SlotButton>();
			button.menuController = mc;
			button.NewIco = Kit.Obj("NewIco", button.gameObject);
			return slots.gameObject;
		}

		// The daily reward book: five day stars, parked below the screen until shown.
		static GameObject DailyReward(GameObject menu)
		{
			var dr = Kit.Add<DailyRewardController>("DailyReward", menu, true, 5);
			dr.Book.transform.position = new Vector3(0f, -845f, 0f);
			for (int i = 0; i < dr.Stars.Length; i++)
				dr.Stars[i].transform.SetParent(dr.Book.transform, false);
			dr.Fade.SetActive(false);
			dr.Fadetutorial.SetActive(false);
			return dr.gameObject;
		}

		// The daily tasks book: two kill tasks and the share task; the pane's collider (tap outside
		// the book closes it) is on only while shown.
		static DailyTaskContoller DailyTasks(GameObject menu, MenuController mc)
		{
			var dt = Kit.Obj("DailyTasks", menu).AddComponent<DailyTaskContoller>();
			dt.gameObject.AddComponent<BoxCollider>().enabled = false;
			dt.menuController = mc;
			dt.upperBarcontroller = mc.upperBarcontroller;
			dt.Book = Kit.Obj("Book", dt.gameObject);
			dt.Book.transform.position = new Vector3(0f, -845f, 0f);
			dt.dailyTask1 = Task(dt, "Task1");
			dt.dailyTask2 = Task(dt, "Task2");
			dt.dailyTask3 = Task(dt, "Task3");
			dt.sharePopupMenu = Kit.Add<SharePopupMenu>("SharePopup", dt.gameObject, false);
			dt.sharePopupMenu.menuController = mc;
			dt.sharePopupMenu.dailyTaskContoller = dt;
			Kit.Wire(dt);
			dt.Fade.SetActive(false);
			var button = Kit.Obj("DailyTaskButton", menu).AddComponent<ShowDailyTask>();
			button.menuController = mc;
			button.NewIco = Kit.Obj("NewIco", button.gameObject);
			return dt;
		}

		static DailyTask Task(DailyTaskContoller dt, string name)
		{
			var t = Kit.Obj(name, dt.Book).AddComponent<DailyTask>();
			t.dailyTaskController = dt;
			t.Button = Kit.Obj("Button", t.gameObject);
			t.ButtonText = Kit.Text("Text", t.Button);
			return Kit.Wire(t);
		}

		// The gallery: the picture list (swiped, six pictures) on the left book, the big picture on
		// the right one; both books parked off screen until shown.
		static GameObject Gallery(GameObject menu, MenuController mc)
		{
			var gc = Kit.Obj("Gallery", menu).AddComponent<GalleryController>();
			gc.menuController = mc;
			gc.LeftBook = Kit.Obj("LeftBook", gc.gameObject);
			gc.LeftBook.transform.position = new Vector3(-540f, 0f, 0f);
			gc.RightBook = Kit.Obj("RightBook", gc.gameObject);
			gc.RightBook.transform.position = new Vector3(770f, 0f, 0f);
			gc.SpritePlaceHolder = Kit.Obj("Picture", gc.RightBook).AddComponent<SpriteRenderer>();
			Kit.Wire(gc);
			gc.Fade.SetActive(false);
			var swipe = Kit.Obj("GalleryList", gc.LeftBook).AddComponent<GallerySwipe>();
			swipe.gameObject.AddComponent<BoxCollider>();
			swipe.galleryController = gc;
			var item = Kit.Prefab<GalleryItem>("GalleryItem", swipe.gameObject);
			item.gameObject.AddComponent<SpriteRenderer>();
			item.gameObject.AddComponent<BoxCollider>();
			swipe.GalleryItemPrefab = item.gameObject;
			Kit.Wire(swipe, 6);
			return gc.gameObject;
		}
	}
}
