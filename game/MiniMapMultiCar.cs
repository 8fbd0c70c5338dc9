/*
 * Draws an on-screen minimap with Unity's immediate-mode GUI, showing the player car, each active
 * pickup point and the current parking target. Awake and Start fix the map's screen offset, the
 * icon size and a default car and target. After that, Update reads the static test.carNo each
 * frame to pick which car and which coloured parking area to track. FixedUpdate steps
 * currentNumber through 1, 2, 3 on a timer, and OnGUI reads it to stack one, two or three icon
 * styles, so the pickup and target icons pulse.
 */
using UnityEngine;

[System.Serializable]
public class MiniMapMultiCar : MonoBehaviour{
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
	// The offsets are fractions of the screen, so the map keeps its place across resolutions; on a
	// 1280-wide screen the map's left edge sits at (int)(0.63*1280) = 806.
	mapOffSetX =(int)(0.63f *Screen.width);
	mapOffSetY=(int)(0.02f *Screen.height);
}

// Use this for initialization
public void Start(){

		if(player==null)
		{
			// These names give the default car and target used until test.carNo becomes nonzero;
			// GameObject.Find returns null when no object has the name, and reading .transform
			// then throws.
			player = GameObject.Find("playing_Car1").transform;
			destin = GameObject.Find("parking_areaRed").transform;
	
		}
	// The icon size scales with screen width: 1280 px gives (int)40.96 = 40.
	iconSize=(int)(0.032f *Screen.width);
	
}

// Update is called once per frame
public void Update (){
// A carNo of 0 leaves the car found in Start; any other value selects the object named by
// appending it, so carNo 3 looks up playing_Car3.
if(test.carNo!=0)
{
	playername=test.carNo.ToString();
	player = GameObject.Find("playing_Car"+ playername).transform;

}
// Each of the values 1 to 4 maps to its own coloured parking area; any other value keeps the
// previous target.
if(test.carNo==2)
			destin = GameObject.Find("parking_areaYellow").transform;
			else if(test.carNo==1)
			destin = GameObject.Find("parking_areaRed").transform;
			else if(test.carNo==3)
			destin = GameObject.Find("parking_areaWhite").transform;
			else if(test.carNo==4)
			destin = GameObject.Find("parking_areaPink").transform;
// iconSize/2 is integer division before the float store, so an iconSize of 41 gives 20, not 20.5.
iconHalfSize = iconSize/2;
}
	
	/// <summary>
	/// Scales a world coordinate linearly into map pixels; with the defaults, a world position of
	/// 250 on a 500-unit scene maps to 250*200/500 = 100.
	/// </summary>
	public float GetMapPos(float pos,float mapSize,float sceneSize){
		return pos*mapSize/sceneSize;
	}
	
public void FixedUpdate(){
	// Time accumulates until it reaches timeGap, and the step that resets it adds no time, so each
	// phase lasts slightly more than timeGap. The counter then wraps 1, 2, 3, 1.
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
		// The miniMap1 group is opened and closed at once, so it only paints its style behind the
		// map; the second group at the same rectangle holds the icons, and coordinates inside it
		// are relative to its top-left corner.
		GUI.BeginGroup(new Rect(mapOffSetX,mapOffSetY,mapWidth,mapHeight),miniMap1);
		GUI.EndGroup();
		GUI.BeginGroup(new Rect(mapOffSetX,mapOffSetY,mapWidth,mapHeight),miniMap);
		float mapX = GetMapPos(player.transform.position.x,mapWidth,sceneWidth);
		float mapZ = GetMapPos(player.transform.position.z,mapHeight,sceneHeight);
		
		float guiX = mapX - (iconHalfSize/2);
		float guiZ = (mapZ*-1) - (iconHalfSize/2) +mapHeight;
	
		// Same fixed vertical mapping as the target icon; iconSize/3 gives a 13 px box for an
		// iconSize of 40.
		GUI.Box(new Rect(guiX,92-(player.transform.position.z-38)/2.25f,iconSize/3,iconSize/3), string.Empty,playerIcon);
		
	for(int i =0; i<pickPoints.Length;i++)
	{
		// Inactive pickup points are skipped, so hiding a point's GameObject removes it from the
		// map.
		if(pickPoints[i].gameObject.active==true)
		{
		Transform temp = pickPoints[i];
		float miniMapX = GetMapPos(temp.transform.position.x,mapWidth,sceneWidth);
		float miniMapZ = GetMapPos(temp.transform.position.z,mapHeight,sceneHeight);
		
		float windowPosX = miniMapX - iconHalfSize;
		// The z value is negated and shifted by mapHeight because world z grows forward while GUI
		// y grows downward; with mapZ 100, iconHalfSize 20 and mapHeight 200, the box top lands at
		// -100-20+200 = 80, centring the icon on the point.
		float windowPosZ = (miniMapZ*-1) - iconHalfSize +mapHeight;
				
		// Phase 1 draws only the base style; phases 2 and 3 stack the second and third styles over
		// it in the same rectangle, so the icon builds up over three steps and then resets.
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
		
		// The target is drawn only while its GameObject is active.
		if(destin.gameObject.active==true)
		{
		var miniMapDest= GetMapPos(destin.transform.position.x,mapWidth,sceneWidth);
		var miniMapDestZ = GetMapPos(destin.transform.position.z,mapHeight,sceneHeight);
		
		var windowDestX = miniMapDest - iconHalfSize/2; //The square DestIcon
		var windowDestZ = (miniMapDestZ*-1) - iconHalfSize/2 +mapHeight;
		
		// The target's vertical position comes from the fixed formula 92-(z-38)/2.25: a world z of
		// 38 puts it at y 92, and z 263 gives 92-100 = -8. Its box is (iconSize+x)/2, which is 20
		// px for an iconSize of 40.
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
	
	// Closes the icon group opened with the miniMap style; each GUI.BeginGroup needs a matching
	// EndGroup.
	GUI.EndGroup();
	}
}
