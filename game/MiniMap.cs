/*
 * Draws a minimap overlay with Unity's immediate-mode GUI, showing icons for a player object, the
 * active pick points and one destination. Update finds the player and destination transforms again
 * each frame by object name, chosen from static flags on test. FixedUpdate cycles a 1-to-3 counter
 * every timeGap seconds, and OnGUI stacks that many icon styles on each marker to animate it.
 * GetMapPos turns world x/z into map pixels.
 */
using System;
using UnityEngine;

[Serializable]
public class MiniMap : MonoBehaviour
{
	public GUIStyle miniMap;
	public GUIStyle miniMap1;
	private Transform player;
	public Transform source;
	private Transform destin;
	public GUIStyle playerIcon;
	public GUIStyle sourceIcon;
	public GUIStyle sourceIcon_2;
	public GUIStyle sourceIcon_3;
	public GUIStyle destinIcon;
	public GUIStyle destinIcon_2;
	public GUIStyle destinIcon_3;
	public int mapOffSetX;
	public int mapOffSetY = 100;
	public int mapWidth = 200;
	public int mapHeight = 200;
	public int sceneWidth = 500;
	public int sceneHeight = 500;
	private int iconSize = 10;
	public float iconHalfSize;
	private int x;
	public bool dec;
	public float timeGap = 0.5f;
	public float time;
	public int currentNumber = 1;
	public Transform[] pickPoints;
	public Transform[] dropPoints;
	public test testScript;
	public string playername;

	public virtual void Awake()
	{
		// Offsets are fractions of the screen and replace the field initializers; on a 1000×800
		// screen this gives 630 and 16.
		mapOffSetX = (int) (0.63f * Screen.width);
		mapOffSetY = (int) (0.02f * Screen.height);
	}

	public virtual void Start()
	{
		if (player == null)
		{
			player = GameObject.Find("playing_Car1").transform;
			destin = GameObject.Find("parking_areaRed").transform;
		}
		// Icon size scales with screen width: 1000 pixels gives 32.
		iconSize = (int) (0.032f * Screen.width);
	}

	public virtual void Update()
	{
		// In truck mode the trailer is tracked; otherwise the car named by carNo is tracked, and
		// carNo 0 keeps whatever player was set before.
		if (!test.testIsTruck){
		
			if(test.carNo != 0)
			{
				playername = test.carNo.ToString();
				player = GameObject.Find("playing_Car" + playername).transform;
			}
		}else if(test.testIsTruck)
			player = GameObject.Find("trailer").transform;
	
		if (test.testIsTruck)
			destin = GameObject.Find("truckParkingArea").transform;
		else if (!test.testIsTruck){
			// Once the truck is parked, the target is the parking area matching carNo 1–4, and any
			// other carNo leaves destin unchanged; before that, the trailer is the target.
			if(test.isTruckParked)
			{
				if (test.carNo == 2)
					destin = GameObject.Find("parking_areaYellow2").transform;
				else if (test.carNo == 1)
					destin = GameObject.Find("parking_areaRed2").transform;
				else if (test.carNo == 3)
					destin = GameObject.Find("parking_areaWhite2").transform;
				else if (test.carNo == 4)
					destin = GameObject.Find("parking_areaPink2").transform;
			}
			else if(!test.isTruckParked)
			{
				destin = GameObject.Find("trailer").transform;
			}
		}

		// Integer division happens before the float assignment, so an iconSize of 33 gives 16, not
		// 16.5.
		iconHalfSize = iconSize / 2;
	}

	public virtual float GetMapPos(
		float pos,
		float mapSize,
		float sceneSize
	)
	{
		// Linear scale from scene units to map pixels: pos 250, map 200, scene 500 gives 100.
		return (pos * mapSize / sceneSize);
	}

	public virtual void FixedUpdate()
	{
		// Advances currentNumber through 1, 2, 3, 1, … once each timeGap seconds.
		if (time < timeGap)
		{
			time += Time.deltaTime;
		}
		else
		{
			time = 0;
			currentNumber++;
			if (currentNumber > 3)
				currentNumber = 1;
		}
	}

	public virtual void OnGUI()
	{
		// The miniMap1 group draws only its background; the miniMap group then opens at the same
		// rect, and rects inside it are relative to its corner.
		GUI.BeginGroup(new Rect(mapOffSetX, mapOffSetY, mapWidth, mapHeight), miniMap1);
		GUI.EndGroup();
		GUI.BeginGroup(new Rect(mapOffSetX, mapOffSetY, mapWidth, mapHeight), miniMap);
		float posX = GetMapPos(player.position.x, mapWidth, sceneWidth);
		float posY = GetMapPos(player.position.z, mapHeight, sceneHeight);
		float paddingX = posX - iconHalfSize / 2;
		float paddingY = posY * (-1) - iconHalfSize / 2 + mapHeight;
		Rect player_point;
		// Vertical position comes from world z alone: z 38 maps to 92, and z 60.5 maps to 82; the
		// icon is a third of iconSize.
		player_point = new Rect(222.2f ,92 - (player.position.z -38)/2.25f, iconSize / 3, iconSize / 3);
		GUI.Box(player_point, string.Empty, playerIcon);
		for (int i = 0; i < pickPoints.Length; i++)
		{
			if (pickPoints[i].gameObject.active)
			{
				Transform point = pickPoints[i];
				float spx = GetMapPos(point.transform.position.x, mapWidth, sceneWidth);
				float spy = GetMapPos(point.transform.position.z, mapHeight, sceneHeight);
				float ppx = spx - iconHalfSize;
				float ppy = spy * (-1) - iconHalfSize + mapHeight;
				// Higher counter values stack extra styles on the same rect, so the marker builds
				// up over three steps and then resets.
				if (currentNumber == 1)
					GUI.Box(new Rect(ppx, ppy, iconSize + x, iconSize + x), string.Empty, sourceIcon);
				else if (currentNumber == 2)
				{
					GUI.Box(new Rect(ppx, ppy, iconSize + x, iconSize + x), string.Empty, sourceIcon);
					GUI.Box(new Rect(ppx, ppy, iconSize + x, iconSize + x), string.Empty, sourceIcon_2);
				}
				else if (currentNumber == 3)
				{
					GUI.Box(new Rect(ppx, ppy, iconSize + x, iconSize + x), string.Empty, sourceIcon);
					GUI.Box(new Rect(ppx, ppy, iconSize + x, iconSize + x), string.Empty, sourceIcon_2);
					GUI.Box(new Rect(ppx, ppy, iconSize + x, iconSize + x), string.Empty, sourceIcon_3);
				}
			}
		}

		//destination
		if (destin.gameObject.active)
		{
			float spx = GetMapPos(destin.position.x, mapWidth, sceneWidth);
			float spy = GetMapPos(destin.position.z, mapHeight, sceneHeight);
			float ppx = spx - iconHalfSize / 2;
			float ppy = spy * (-1) - iconHalfSize / 2 + mapHeight;
			// The destination uses the same z formula as the player, at half the icon size.
			if (currentNumber == 1)
				GUI.Box(new Rect(ppx, 92 - (destin.position.z - 38)/2.25f, (iconSize + x) / 2, (iconSize + x) / 2), string.Empty, destinIcon);
			else if (currentNumber == 2)
			{
				GUI.Box(new Rect(ppx, 92 - (destin.position.z - 38)/2.25f, (iconSize + x) / 2, (iconSize + x) / 2), string.Empty, destinIcon);
				GUI.Box(new Rect(ppx, 92 - (destin.position.z - 38)/2.25f, (iconSize + x) / 2, (iconSize + x) / 2), string.Empty, destinIcon_2);
			}
			else if (currentNumber == 3)
			{
				GUI.Box(new Rect(ppx, 92 - (destin.position.z - 38)/2.25f, (iconSize + x) / 2, (iconSize + x) / 2), string.Empty, destinIcon);
				GUI.Box(new Rect(ppx, 92 - (destin.position.z - 38)/2.25f, (iconSize + x) / 2, (iconSize + x) / 2), string.Empty, destinIcon_2);
				GUI.Box(new Rect(ppx, 92 - (destin.position.z - 38)/2.25f, (iconSize + x) / 2, (iconSize + x) / 2), string.Empty, destinIcon_3);
			}
		}

		// Closes the group opened with miniMap; each BeginGroup needs a matching EndGroup.
		GUI.EndGroup();
	}
}
