/*
 * Builds a vertical list of shop rows from the shopItemObjects array, lets the player scroll it by
 * dragging with fling momentum and snapping to whole rows, and buys grenades and medkits for gold.
 * Init spawns one prefab per entry and gives each row its array index as ID. OnTouchDown1,
 * OnTouchDrag1 and OnTouchUp1 handle one touch in that order, and a quick tap with little movement
 * ends in Buy with that ID. actualPosition is the scroll offset in rows, shared by the drag
 * handler, Update's momentum step and the SetAtNearest coroutine, and kick is the per-frame
 * velocity. Purchases change the Global counters and refresh the labels through UpdateAmount.
 */
using UnityEngine;
using System.Collections;

public class ShopItemController : MonoBehaviour
{
	#region VALUES

	/// <summary>
	/// Set in Start, so it stays null until this component's Start has run.
	/// </summary>
	public static ShopItemController instance;

	public GameObject ShopItemPrefab;
	public PopupController popupController;
	public UpperBarcontroller upperBarcontroller;

	/// <summary>
	/// Scroll velocity in rows per frame; Update adds it to actualPosition and decays it while its
	/// magnitude is above 0.02.
	/// </summary>
	private float kick;
	/// <summary>
	/// Scroll offset in rows: row i sits at local y = 160 - 120 * (actualPosition + i), so 0 puts
	/// row 0 at y 160 and -1 moves every row up by 120 units.
	/// </summary>
	private float actualPosition;
	/// <summary>
	/// Pointer viewport height times -5 at the last touch-down or drag step, used to turn pointer
	/// movement into row units.
	/// </summary>
	private float startPosition;
	/// <summary>
	/// Time.time at touch-down; OnTouchUp1 uses it to tell flings and taps apart from slow drags.
	/// </summary>
	private float time;
	/// <summary>
	/// True between touch-down and touch-up; it keeps Update from snapping while the finger is
	/// still down.
	/// </summary>
	private bool onTouch;

	public int ID;

	private ShopItem[] ShopItems;

	public ShopItemObject[] shopItemObjects;

	public TextMesh MedkitAmount;

	public TextMesh GranadeAmount;

	public AudioSource ClickSound;

	#endregion

	#region UNITY API
	public ShopItemController ( )
	{}
	private void Start ()
	{
		instance = this;
		Init ();
		// Shows the current Global counts as soon as the rows exist.
		UpdateAmount ();
	}

	/// <summary>
	/// Refreshes the medkit and grenade labels and the upper bar after Global.Medkit or
	/// Global.Grenade changes; each accept callback in Buy calls it.
	/// </summary>
	public void UpdateAmount ()
	{
		MedkitAmount.text = "x" + Global.Medkit;
		GranadeAmount.text = "x" + Global.Grenade;
		upperBarcontroller.UpdateStats ();
	}

	private void Update ()
	{
		// Momentum phase: while |kick| is above 0.02 the list keeps sliding and kick loses a
		// twentieth per frame, so 0.5 becomes 0.475, then about 0.451.
		if (Mathf.Abs (kick) > 0.02f) {
			actualPosition += kick;
			// Once the list overshoots either end by more than 0.4 rows, the slide stops and
			// SetAtNearest pulls it back to the nearest valid row.
			if (actualPosition > 0.4) {
				kick = 0;
				StartCoroutine (SetAtNearest ());
			}
			// With 8 rows the lower limit is -(8 - 4) - 0.4 = -4.4.
			if (actualPosition < -(ShopItems.Length - 4) - 0.4) {
				kick = 0;
				StartCoroutine (SetAtNearest ());
			}
			kick -= kick / 20;
			for (int i = 0; i < ShopItems.Length; i++) {
				{
					ShopItems [i].gameObject.transform.localPosition = new Vector3 (135, 160 - 120 * (actualPosition + i), -1f);
				}
			}
		} else {
			// When the slide has decayed to 0.02 or less and no finger is down, the leftover kick
			// is dropped and the list snaps to a whole row.
			if (kick != 0f && !onTouch) {
				kick = 0;
				StartCoroutine (SetAtNearest ());
			}
		}
	}
	#endregion

	#region METHODS
	/// <summary>
	/// Spawns one row per shopItemObjects entry, 120 units apart from y 160 downward, and fills it
	/// from that entry. The row's ID is its array index, and Buy uses that index to pick the
	/// product, so the order of shopItemObjects must match Buy's cases.
	/// </summary>
	private void Init ()
	{
		ShopItems = new ShopItem[shopItemObjects.Length];
		for (int i = 0; i < shopItemObjects.Length; i++) {

			var pos = new Vector3 (135, 160 - (i * 120), -1f);
			var item = (GameObject)Instantiate (ShopItemPrefab, pos, gameObject.transform.rotation);
			item.transform.parent = gameObject.transform;

			// Set again after parenting so the offset is relative to this object rather than to
			// world space.
			item.transform.localPosition = pos;

			ShopItems [i] = item.GetComponent<ShopItem> ();
			ShopItems [i].shopItemController = this;
			ShopItems [i].ID = i;
			ShopItems [i].Cost.text = shopItemObjects [i].Cost.ToString ();
			ShopItems [i].ShopItemPlaceHolderFirst.sprite = shopItemObjects [i].FirstSprite;
			ShopItems [i].ShopItemAmountFirst.text = "x" + shopItemObjects [i].FirstAmount;
			if (shopItemObjects [i].BgColored) {
				ShopItems [i].ColorBg.SetActive (true);
			}
			// An entry without a second sprite hides the second slot, which gives a single-product
			// row.
			if (shopItemObjects [i].SecondSprite != null) {
				ShopItems [i].ShopItemPlaceHolderSecond.sprite = shopItemObjects [i].SecondSprite;
				ShopItems [i].ShopItemAmountSecond.text = "x" + shopItemObjects [i].SecondAmount;
			} else {
				ShopItems [i].SecondGameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Starts a touch: stops any running snap coroutine and the momentum so the list stays under
	/// the finger, then records the start time and pointer height.
	/// </summary>
	public void OnTouchDown1 ()
	{
		StopAllCoroutines ();
		kick = 0;
		time = Time.time;
		onTouch = true;
		startPosition = -Camera.main.ScreenToViewportPoint (Input.mousePosition).y * 5;
	}

	public void OnTouchDrag1 ()
	{
		// startPosition is -5 times the previous height, so this subtracts 5 times the change in
		// height. Moving the pointer up by 0.1 of the screen lowers actualPosition by 0.5, which
		// lifts every row by 60 units.
		actualPosition -= startPosition + Camera.main.ScreenToViewportPoint (Input.mousePosition).y * 5;
		// Dragging is clamped to the same 0.4-row overshoot that Update allows.
		if (actualPosition > 0.4f) {
			actualPosition = 0.4f;
		} else if (actualPosition < -(ShopItems.Length - 4) - 0.4f) {
			actualPosition = -(ShopItems.Length - 4) - 0.4f;
		}
		// Stores this frame's height so the next drag step applies only the new movement.
		startPosition = -Camera.main.ScreenToViewportPoint (Input.mousePosition).y * 5;
		for (int i = 0; i < ShopItems.Length; i++) {
			{
				ShopItems [i].gameObject.transform.localPosition = new Vector3 (135, 160 - 120 * (actualPosition + i), -1f);
			}
		}
	}

	/// <summary>
	/// Ends a touch. A release within 0.4 s turns the last drag step into fling velocity. A release
	/// within 0.3 s with a velocity of at most 0.0801 rows per frame counts as a tap and buys row
	/// id. A velocity below 0.01 snaps at once; otherwise Update carries the fling. A hold of 0.4 s
	/// or longer keeps the kick of 0 set by OnTouchDown1, so the list snaps.
	/// </summary>
	public void OnTouchUp1 (int id)
	{
		if (Time.time - time < 0.4f) {
			// Uses the same formula as a drag step, measured against the height stored by the last
			// OnTouchDrag1 or OnTouchDown1.
			kick = -(startPosition + Camera.main.ScreenToViewportPoint (Input.mousePosition).y * 5);
		}
		if (Time.time - time < 0.3f && Mathf.Abs (kick) < 0.0801f) {
			Buy (id);
		}

		if (Mathf.Abs (kick) < 0.01f) {
			kick = 0;
			StartCoroutine (SetAtNearest ());
		}
		onTouch = false;
	}

	/// <summary>
	/// Eases actualPosition toward the nearest whole row between 0 and -(ShopItems.Length - 4). It
	/// moves 0.08 rows per frame, starting a fresh copy of itself after each yield, and rounds once
	/// it is within 0.05. Example: from -1.3 it goes to -1.22, -1.14, -1.06 and -0.98, then rounds
	/// to -1. StopAllCoroutines in OnTouchDown1 cancels the chain.
	/// </summary>
	public IEnumerator SetAtNearest ()
	{
		if (actualPosition - Mathf.RoundToInt (Mathf.Clamp (actualPosition, -(ShopItems.Length - 4), 0)) > 0.05) {
			actualPosition -= 0.08f;
			yield return null;
			StartCoroutine (SetAtNearest ());
		} else if (actualPosition - Mathf.RoundToInt (Mathf.Clamp (actualPosition, -(ShopItems.Length - 4), 0)) < -0.05) {
			actualPosition += 0.08f;
			yield return null;
			StartCoroutine (SetAtNearest ());
		} else {
			kick = 0;
			actualPosition = Mathf.RoundToInt (actualPosition);
		}

		for (int i = 0; i < ShopItems.Length; i++) {
			{
				ShopItems [i].gameObject.transform.localPosition = new Vector3 (135, 160 - 120 * (actualPosition + i), -1f);
			}
		}
	}

	/// <summary>
	/// Handles a tap on row id: plays the click and sends a select event. If the GoldCoins balance
	/// covers the price, it opens a confirm popup whose accept callback debits the gold and adds
	/// the items; otherwise it opens a not-enough-gold popup whose buy callback opens the shop.
	/// Prices and quantities are literals in each case and are not read from the Cost in
	/// shopItemObjects. An id with no case only plays the click and refreshes the upper bar.
	/// </summary>
	public void Buy (int id)
	{
		ClickSound.Play ();
		switch (id) {
		case 0:
			SwrveEventsController.SendEvent ("itemsstore.GrnMdkIM10.select");
			if (VirtualCurrencyController.VirtualCurrencyBalance ("GoldCoins") >= 50) {
			// Nothing changes until the player accepts; the callback then debits 50 gold and adds
			// 10 grenades and 10 medkits.
			popupController.ShowBuyItemGoldPopup (50, delegate {
                    SwrveEventsController.SendEvent("itemsstore.GrnMdkIM10.currency.enough.purchase_success");
				VirtualCurrencyController.DebitVirtualCurrency (CurrencyEnum.GoldCoins.ToString (), 50, "GrnMdkIM10", 1);
				Global.Grenade += 10;
				Global.Medkit += 10;
				UpdateAmount ();
		            
			},
			delegate {
                    SwrveEventsController.SendEvent("itemsstore.GrnMdkIM10.currency.enough.purchase_cancelled");
			}
			);
			} else {
				popupController.ShowBuyItemNoEnoughtGoldPopup (50, delegate {
					popupController.GoToShop ("itemsstore.GrnMdkIM10."); 

                    SwrveEventsController.SendEvent("itemsstore.GrnMdkIM10.currency.not_enough.buy");
				},
				delegate {
                    SwrveEventsController.SendEvent("itemsstore.GrnMdkIM10.currency.not_enough.cancel");
					
			});
			}
			break;
		// Cases 1 to 7 follow the same pattern: 17 gold buys 3 of each, 33 buys 10 grenades, 24
		// buys 10 medkits, 11 buys 3 grenades, 8 buys 3 medkits, 4 buys 1 grenade and 3 buys 1
		// medkit.
		case 1:
            SwrveEventsController.SendEvent("itemsstore.GrnMdkIM3.select");
			
			if (VirtualCurrencyController.VirtualCurrencyBalance ("GoldCoins") >= 17) {                
			    popupController.ShowBuyItemGoldPopup (17, delegate {
                        SwrveEventsController.SendEvent("itemsstore.GrnMdkIM3.currency.enough.purchase_success");
                    VirtualCurrencyController.DebitVirtualCurrency (CurrencyEnum.GoldCoins.ToString (), 17, "GrnMdkIM3", 1);
				    Global.Grenade += 3;
				    Global.Medkit += 3;
				    UpdateAmount ();
			        },
			        delegate 
                    {
                        SwrveEventsController.SendEvent("itemsstore.GrnMdkIM3.currency.enough.purchase_cancelled");
                    });
			} else {
				popupController.ShowBuyItemNoEnoughtGoldPopup (17, delegate 
                {
					popupController.GoToShop ("itemsstore.GrnMdkIM3."); 
                    
                    SwrveEventsController.SendEvent("itemsstore.GrnMdkIM3.currency.not_enough.buy");
				},
				delegate {
                    SwrveEventsController.SendEvent("itemsstore.GrnMdkIM3.currency.not_enough.cancel");
					
			});
			}
			break;
		case 2:
            SwrveEventsController.SendEvent("itemsstore.Grnd.InM10.select");
			
			if (VirtualCurrencyController.VirtualCurrencyBalance ("GoldCoins") >= 33) {
				popupController.ShowBuyItemGoldPopup (33, delegate {
                    SwrveEventsController.SendEvent("itemsstore.Grnd.InM10.currency.enough.purchase_success");
					VirtualCurrencyController.DebitVirtualCurrency (CurrencyEnum.GoldCoins.ToString (), 33, "Grnd.InM10", 1);
					Global.Grenade += 10;
					UpdateAmount ();
			        },
			        delegate 
                    {
                        SwrveEventsController.SendEvent("itemsstore.Grnd.InM10.currency.enough.purchase_cancelled");
			});
			} else {
				popupController.ShowBuyItemNoEnoughtGoldPopup (33, delegate {
					popupController.GoToShop ("itemsstore.Grnd.InM10.");
                    
                    SwrveEventsController.SendEvent("itemsstore.Grnd.InM10.currency.not_enough.buy");
				}, delegate {
                    SwrveEventsController.SendEvent("itemsstore.Grnd.InM10.currency.not_enough.cancel");
				});
			}
			break;
		case 3:
            SwrveEventsController.SendEvent("itemsstore.Mdkt.InM10.select");

			if (VirtualCurrencyController.VirtualCurrencyBalance ("GoldCoins") >= 24) {
				popupController.ShowBuyItemGoldPopup (24, delegate {
                    SwrveEventsController.SendEvent("itemsstore.Mdkt.InM10.currency.enough.purchase_success");
					VirtualCurrencyController.DebitVirtualCurrency (CurrencyEnum.GoldCoins.ToString (), 24, "Mdkt.InM10", 1);
					Global.Medkit += 10;
					UpdateAmount ();
			        },
			        delegate 
                    {
                        SwrveEventsController.SendEvent("itemsstore.Mdkt.InM10.currency.enough.purchase_cancelled");
                    });
			} else {
				popupController.ShowBuyItemNoEnoughtGoldPopup (24, delegate {
					popupController.GoToShop ("itemsstore.Mdkt.InM10."); 
                    
                    SwrveEventsController.SendEvent("itemsstore.Mdkt.InM10.currency.not_enough.buy");
				}, delegate {
                    SwrveEventsController.SendEvent("itemsstore.Mdkt.InM10.currency.not_enough.cancel");
				});
			}
			break;
		case 4:
            SwrveEventsController.SendEvent("itemsstore.Grnd.InM3.select");
			
			if (VirtualCurrencyController.VirtualCurrencyBalance ("GoldCoins") >= 11) {
				popupController.ShowBuyItemGoldPopup (11, delegate {
					SwrveEventsController.SendEvent("itemsstore.Grnd.InM3.currency.enough.purchase_success");
					VirtualCurrencyController.DebitVirtualCurrency (CurrencyEnum.GoldCoins.ToString (), 11, "Grnd.InM3", 1);
					Global.Grenade += 3;
					UpdateAmount ();
			        },
			        delegate 
                    {
                        SwrveEventsController.SendEvent("itemsstore.Grnd.InM3.currency.enough.purchase_cancelled");
                    });
			} else {
				popupController.ShowBuyItemNoEnoughtGoldPopup (11, delegate {
					popupController.GoToShop ("itemsstore.Grnd.InM3."); 
                    
                    SwrveEventsController.SendEvent("itemsstore.Grnd.InM3.currency.not_enough.buy");
				}, delegate {
                    SwrveEventsController.SendEvent("itemsstore.Grnd.InM3.currency.not_enough.cancel");
				});
			}
			break;
		case 5:
            SwrveEventsController.SendEvent("itemsstore.Mdkt.InM3.select");
			
			if (VirtualCurrencyController.VirtualCurrencyBalance ("GoldCoins") >= 8) {
				popupController.ShowBuyItemGoldPopup (8, delegate {
					SwrveEventsController.SendEvent("itemsstore.Mdkt.InM3.currency.enough.purchase_success");
					VirtualCurrencyController.DebitVirtualCurrency (CurrencyEnum.GoldCoins.ToString (), 8, "Mdkt.InM3", 1);
					Global.Medkit += 3;
					UpdateAmount ();
			        },
			        delegate 
                    {
                        SwrveEventsController.SendEvent("itemsstore.Mdkt.InM3.currency.enough.purchase_cancelled");
                    });
			} else {
				popupController.ShowBuyItemNoEnoughtGoldPopup (8, delegate {
					popupController.GoToShop ("itemsstore.Mdkt.InM3."); 
                    
                    SwrveEventsController.SendEvent("itemsstore.Mdkt.InM3.currency.not_enough.buy");
				}, delegate {
                    SwrveEventsController.SendEvent("itemsstore.Mdkt.InM3.currency.not_enough.cancel");
				});
			}
			break;
		case 6:
            SwrveEventsController.SendEvent("itemsstore.Grnd.InM1.select");
			
			if (VirtualCurrencyController.VirtualCurrencyBalance ("GoldCoins") >= 4) {
				popupController.ShowBuyItemGoldPopup (4, delegate {
					SwrveEventsController.SendEvent("itemsstore.Grnd.InM1.currency.enough.purchase_success");
					VirtualCurrencyController.DebitVirtualCurrency (CurrencyEnum.GoldCoins.ToString (), 4, "Grnd.InM1", 1);
					Global.Grenade += 1;
					UpdateAmount ();
			        },
			        delegate 
                    {
                        SwrveEventsController.SendEvent("itemsstore.Grnd.InM1.currency.enough.purchase_cancelled");
                    });
			} else {
				popupController.ShowBuyItemNoEnoughtGoldPopup (4, delegate {
					popupController.GoToShop ("itemsstore.Grnd.InM1."); 
                    
                    SwrveEventsController.SendEvent("itemsstore.Grnd.InM1.currency.not_enough.buy");
				}, delegate {
                    SwrveEventsController.SendEvent("itemsstore.Grnd.InM1.currency.not_enough.cancel");
				});
			}
			break;
		case 7:
            SwrveEventsController.SendEvent("itemsstore.Mdkt.InM1.select");
			
			if (VirtualCurrencyController.VirtualCurrencyBalance ("GoldCoins") >= 3) {
				popupController.ShowBuyItemGoldPopup (3, delegate {
					SwrveEventsController.SendEvent("itemsstore.Mdkt.InM1.currency.enough.purchase_success");
					VirtualCurrencyController.DebitVirtualCurrency (CurrencyEnum.GoldCoins.ToString (), 3, "Mdkt.InM1", 1);
					Global.Medkit += 1;
					UpdateAmount ();
			        },
			        delegate 
                    {
                        SwrveEventsController.SendEvent("itemsstore.Mdkt.InM1.currency.enough.purchase_cancelled");
                    });
			} else {
				popupController.ShowBuyItemNoEnoughtGoldPopup (3, delegate {
					popupController.GoToShop ("itemsstore.Mdkt.InM1."); 
                    
                    SwrveEventsController.SendEvent("itemsstore.Mdkt.InM1.currency.not_enough.buy");
				}, delegate {
                    SwrveEventsController.SendEvent("itemsstore.Mdkt.InM1.currency.not_enough.cancel");
				});
			}
			break;
		}
		// Runs right after a popup opens and before either callback, which is why the accept
		// callbacks refresh again through UpdateAmount.
		upperBarcontroller.UpdateStats ();
	}



	#endregion

}
