/*
 * A single static counter with no behaviour of its own.
 */
using UnityEngine;

public class gamelogic_engine : MonoBehaviour {
	public static int show_fulladscounter;
}
