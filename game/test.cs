/*
 * Only static fields, shared state with no behaviour of its own.
 */
using UnityEngine;

public class test : MonoBehaviour {
	public static int carNo;
	public static int InGameCurrentLevel;
	public static bool testIsTruck;
	public static bool isTruckParked;
}
