/*
 * Only three static flags with no behaviour; code reads and sets them directly.
 */
using UnityEngine;

public class SoundHandler : MonoBehaviour {
	public static bool isCarMoving;
	public static bool audioInLoop;
	public static bool isEnemyCollide;
}
