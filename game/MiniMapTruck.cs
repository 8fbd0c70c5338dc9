/*
 * Draws a minimap for a car-and-trailer mode with Unity's immediate-mode GUI, showing the tracked
 * vehicle, each active pickup point and the current target. Each Update reads the static flags
 * test.testIsTruck and test.isTruckParked to choose both. While the truck flag is set it tracks
 * the trailer heading to truckParkingArea; otherwise it tracks playing_Car heading to the trailer
 * or, once the truck is parked, to parking_areaYellow2. FixedUpdate cycles currentNumber through
 * 1, 2, 3, and OnGUI stacks that many icon styles, so the pickup and target icons pulse.
 */
using UnityEngine;
[System.Serializable]
public class MiniMapTruck : MonoBehaviour{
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
public float timeGap=.5f;
public float time;
public int currentNumber=1;

public Transform[] pickPoints;
public Transform[] dropPoints;
public test testScript;
public string playername;

public void Awake(){
	// On a screen 1280 wide and 720 high, the map starts at x 806, y (int)14.4 = 14.
	mapOffSetX =(int)(0.63f *Screen.width);
	mapOffSetY=(int)(0.02f *Screen.height);
}


public void Start(){

		if(player==null)
		{
			// These are defaults only until the first Update, which reassigns both from the test
			// flags.
			player = GameObject.Find("playing_Car").transform;
			destin = GameObject.Find("parking_areaYellow").transform;
	
		}
	// The icon size follows screen width: 1024 px gives (int)32.768 = 32.
	iconSize=(int)(0.032f *Screen.width);
	
}

// Update is called once per frame
public void Update () {

// The lookups run every frame, so the player and target follow the flags as soon as they change; a
// name that is not in the scene makes .transform throw.
if(test.testIsTruck==false)
				player = GameObject.Find("playing_Car").transform;
		else if(test.testIsTruck==true)
				player = GameObject.Find("trailer").transform;

if(test.testIsTruck==true)
			destin = GameObject.Find("truckParkingArea").transform;
			else if(test.testIsTruck==false)
			{

					// Outside the truck, the target depends on whether the truck has been parked:
					// before that, the car is pointed at the trailer itself.
					if(test.isTruckParked==true)
					destin = GameObject.Find("parking_areaYellow2").transform;
					else if(test.isTruckParked==false)
					destin = GameObject.Find("trailer").transform;

}
// An iconSize of 32 gives an iconHalfSize of 16.
iconHalfSize = iconSize/2;
}
	
	/// <summary>
	/// Maps a world coordinate to map pixels by ratio; when mapSize equals sceneSize, it returns
	/// pos unchanged.
	/// </summary>
	public float GetMapPos(float pos,float mapSize,float sceneSize){
		return pos*mapSize/sceneSize;
	}
	
public void FixedUpdate(){
	// With timeGap 0.5 and a 0.02 s fixed step, time reaches 0.5 after about 25 steps, and one
	// more step resets it and advances the phase.
	if(time<timeGap)
	{
		time+=Time.deltaTime;
		
	}
	else
	{ 	time=0;
		currentNumber++;
		if(currentNumber>3)
			currentNumber=1;
		
	}

	
}

public void OnGUI(){
		// The first group only paints miniMap1 as a backdrop; the icons are placed inside the
		// second group, relative to its corner.
		GUI.BeginGroup(new Rect(mapOffSetX,mapOffSetY,mapWidth,mapHeight),miniMap1);
		GUI.EndGroup();
		GUI.BeginGroup(new Rect(mapOffSetX,mapOffSetY,mapWidth,mapHeight),miniMap);
		float mapX = GetMapPos(player.transform.position.x,mapWidth,sceneWidth);
		float mapZ = GetMapPos(player.transform.position.z,mapHeight,sceneHeight);
		
		float guiX = mapX - (iconHalfSize/2);
		float guiZ = (mapZ*-1) - (iconHalfSize/2) +mapHeight;
	
		// The player's y uses the fixed mapping 92-(z-38)/2.25 rather than the map scale, so z 38
		// is drawn at y 92 whatever mapHeight is.
		GUI.Box(new Rect(guiX,92-(player.transform.position.z-38)/2.25f,iconSize/3,iconSize/3), string.Empty,playerIcon);
		
	for(int i =0; i<pickPoints.Length;i++)
	{
		// Inactive pickup points are left off the map.
		if(pickPoints[i].gameObject.active==true)
		{
		Transform temp = pickPoints[i];
		float miniMapX = GetMapPos(temp.transform.position.x,mapWidth,sceneWidth);
		float miniMapZ = GetMapPos(temp.transform.position.z,mapHeight,sceneHeight);
		
		float windowPosX = miniMapX - iconHalfSize;
		// Flips z into GUI space: with iconSize 32, mapZ 50 and mapHeight 200, the top edge is
		// -50-16+200 = 134.
		float windowPosZ = (miniMapZ*-1) - iconHalfSize +mapHeight;
				
		if(currentNumber ==1)
			
			GUI.Box(new Rect(windowPosX,windowPosZ,iconSize + x,iconSize + x), string.Empty,sourceIcon);
		else if(currentNumber == 2)
		{
		GUI.Box(new Rect(windowPosX,windowPosZ,iconSize + x,iconSize + x), string.Empty,sourceIcon);
		GUI.Box(new Rect(windowPosX,windowPosZ,iconSize + x,iconSize + x), string.Empty,sourceIcon_2);
		}
		else if(currentNumber == 3)
		{
				GUI.Box(new Rect(windowPosX,windowPosZ,iconSize + x,iconSize + x), string.Empty,sourceIcon);
				GUI.Box(new Rect(windowPosX,windowPosZ,iconSize + x,iconSize + x), string.Empty,sourceIcon_2);
				GUI.Box(new Rect(windowPosX,windowPosZ,iconSize + x,iconSize + x), string.Empty,sourceIcon_3);
			}
		 } 
		 }
		
		// The target is skipped while inactive; its icon side is (iconSize+x)/2, which is 16 px
		// for an iconSize of 32 with x at 0.
		if(destin.gameObject.active==true)
		{
		var miniMapDest= GetMapPos(destin.transform.position.x,mapWidth,sceneWidth);
		var miniMapDestZ = GetMapPos(destin.transform.position.z,mapHeight,sceneHeight);
		
		var windowDestX = miniMapDest - iconHalfSize/2; //The square DestIcon
		var windowDestZ = (miniMapDestZ*-1) - iconHalfSize/2 +mapHeight;
		
		// The phase picks how many target styles to stack: destinIcon alone, then with
		// destinIcon_2, then with destinIcon_3 as well.
		if(currentNumber ==1)
			GUI.Box(new Rect(windowDestX,92-(destin.transform.position.z-38)/2.25f,(iconSize+x)/2,(iconSize+x)/2), string.Empty,destinIcon);
			
		else if(currentNumber == 2)
		{
		GUI.Box(new Rect(windowDestX,92-(destin.transform.position.z-38)/2.25f,(iconSize+x)/2,(iconSize+x)/2), string.Empty,destinIcon);
		GUI.Box(new Rect(windowDestX,92-(destin.transform.position.z-38)/2.25f,(iconSize+x)/2,(iconSize+x)/2), string.Empty,destinIcon_2);
		}
		else if(currentNumber == 3)
		{
				GUI.Box(new Rect(windowDestX,92-(destin.transform.position.z-38)/2.25f,(iconSize+x)/2,(iconSize+x)/2), string.Empty,destinIcon);
				GUI.Box(new Rect(windowDestX,92-(destin.transform.position.z-38)/2.25f,(iconSize+x)/2,(iconSize+x)/2), string.Empty,destinIcon_2);
				GUI.Box(new Rect(windowDestX,92-(destin.transform.position.z-38)/2.25f,(iconSize+x)/2,(iconSize+x)/2), string.Empty,destinIcon_3);
			}
		}
	
	// Ends the icon group; each BeginGroup in OnGUI must be matched before it returns.
	GUI.EndGroup();
	}
}
