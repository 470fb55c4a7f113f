/*
 * Holds one static pause flag shared by the whole game.
 */
using UnityEngine;

public static class GameLord {

	public static bool paused = false;
	
}
