using UnityEngine;

public class toy_gameController : MonoBehaviour {
	// The level to go back to after the in-game service.
	public static string name;
	public static bool inGameService;
}
