/*
 * Static values that live for the whole run, across scene loads.
 */
using UnityEngine;

public static class GameConstants
{
	public static int enviormentNo = 1;
	public static bool animalPicked = false;

	public static bool soomlaInit = false;
}
