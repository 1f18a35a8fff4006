/*
 * Turns tutorial step numbers into analytics events sent through SwrveEventsController and keeps
 * static tutorial flags and timers. Steps 1 to 13 report menu taps; steps 14 to 22 report in-game
 * prompts, mostly as a done event for the finished prompt followed by a show event for the next
 * one. Numbers outside 1 to 22 send nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialController : MonoBehaviour {


	
	/// <summary>
	/// These flags and timers are static, so their values hold across scene loads for as long as
	/// the app runs.
	/// </summary>
	public static bool bool_time_to_pass_InGame = false;
	public static bool bool_time_to_pass_minus_directions_InGame;
	public static bool box_hit;
	public static bool with_medkit;
	public static bool with_genade;


	public static float time_to_pass_InGame;
	public static float time_to_pass_minus_directions_InGame = 0;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Both values are whole seconds truncated by the int cast, so 125.9 seconds since startup
	/// becomes "125".
	/// </summary>
	public static Dictionary<string,string> GetAtributes()
	{
		Dictionary<string,string> attributes = new Dictionary<string, string>();
		attributes.Add("time_overall", ((int)Time.realtimeSinceStartup).ToString());
		attributes.Add("time_from_last_action", ((int)SwrveEventsController.time_from_last_action).ToString());
		return attributes;

	}

	public static void EventStep(int step){
		// Step 18 also activates the wave manager's GameObject through GameController.instance
		// before its event is sent, so that instance must already be set.
		if (step == 18) {
			GameController.instance.wavemanager.gameObject.SetActive(true);
		}
		switch (step) {
		// Each menu step sends exactly one event.
		case 1:
			SwrveEventsController.SendEvent ("tutorial.menu.daily_reward_tap");
			break;
		case 2:
			SwrveEventsController.SendEvent ("tutorial.menu.open_gun_menu_tap");
			break;
		case 3:
			SwrveEventsController.SendEvent ("tutorial.menu.choose_gun_tap");
			break;	
		case 4:
			SwrveEventsController.SendEvent ("tutorial.menu.buy_gun_tap");
			break;	
		case 5:
			SwrveEventsController.SendEvent ("tutorial.menu.buy_gun_confirm_tap");
			break;		
		case 6:
			SwrveEventsController.SendEvent ("tutorial.menu.improve_gun_tap");
			break;	
		case 7:
			SwrveEventsController.SendEvent ("tutorial.menu.improve_gun_confirm_tap");
			break;	
		case 8:
			SwrveEventsController.SendEvent ("tutorial.menu.buy_ammo_tap");
			break;	
		case 9:
			SwrveEventsController.SendEvent ("tutorial.menu.equip_gun_tap");
			break;		
		case 10:
			SwrveEventsController.SendEvent ("tutorial.menu.choose_slot_tap");
			break;	
		case 11:
			SwrveEventsController.SendEvent ("tutorial.menu.back_menu_tap");
			break;	
		case 12:
			SwrveEventsController.SendEvent ("tutorial.menu.select_mission_tap");
			break;	
		case 13:
			SwrveEventsController.SendEvent ("tutorial.menu.select_mission_confirm_tap");
			break;
		// Step 14 ends the menu part and opens the first in-game prompt, so it sends two events.
		case 14:
			SwrveEventsController.SendEvent ("tutorial.menu.start_play_tap");
			SwrveEventsController.SendEvent ("tutorial.game.show_swipe_from_left");

			break;	
		case 15:
			SwrveEventsController.SendEvent ("tutorial.game.done_swipe_from_left");
			SwrveEventsController.SendEvent ("tutorial.game.show_hold_button_to_shoot");
			break;	
		case 16:
			SwrveEventsController.SendEvent ("tutorial.game.done_hold_button_to_shoot");
			SwrveEventsController.SendEvent ("tutorial.game.show_buy_ammo_in_game");
			break;	
		case 17:
			SwrveEventsController.SendEvent ("tutorial.game.done_buy_ammo_in_game");
			SwrveEventsController.SendEvent ("tutorial.game.show_reload_gun");
			break;
		case 18:
			SwrveEventsController.SendEvent ("tutorial.game.done_reload_gun");
			break;	
		// Step 19 sends only the show event, because step 18 already sent the reload prompt's done
		// event.
		case 19:
			SwrveEventsController.SendEvent ("tutorial.game.show_pause_game");
			break;	
		case 20:
			SwrveEventsController.SendEvent ("tutorial.game.done_pause_game");
			SwrveEventsController.SendEvent ("tutorial.game.show_change_sensitivity");
			break;	
		case 21:
			SwrveEventsController.SendEvent ("tutorial.game.done_change_sensitivity");
			SwrveEventsController.SendEvent ("tutorial.game.show_back_to_game");
			break;
		case 22:
			SwrveEventsController.SendEvent ("tutorial.game.done_back_to_game");
			// The final step also clears bool_time_to_pass_minus_directions_InGame, which no other
			// step here changes.
			bool_time_to_pass_minus_directions_InGame=false;
			break;
		}
	}
}
