/*
 * Draws a single-car minimap with Unity's immediate-mode GUI: the car named playing_Car, each
 * active pickup point and the parking target parking_area1. Awake and Start set the map's screen
 * offset, the icon size and the two tracked objects once, and Update only recomputes iconHalfSize.
 * FixedUpdate advances currentNumber through 1, 2, 3 on a timer, and OnGUI reads it to stack up to
 * three icon styles, so the pickup and target icons pulse.
 */
using UnityEngine;

[System.Serializable]
public class MiniMapScript : MonoBehaviour{
public GUIStyle miniMap;
public GUIStyle miniMap1;
private Transform player;
public Transform source;
private Transform destin;
public GUIStyle playerIcon;
public GUIStyle sourceIcon;
public GUIStyle sourceIconTwo;
public GUIStyle sourceIconThree;
public GUIStyle destinIcon;

public GUIStyle destinIconTwo;
public GUIStyle destinIconThree;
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
public Texture mapBg;

public void Awake(){
	// At 0.69 of the screen width, the map sits further right than in the other two minimap
	// classes; a 1280 px screen gives an offset of (int)883.2 = 883.
	mapOffSetX =(int)(0.69f *Screen.width);

	mapOffSetY=(int)(0.02f *Screen.height);
}

// Use this for initialization

public void Start(){

		if(player==null)
		{
			// The car and target are looked up only here; a name missing from the scene makes
			// .transform throw.
			player = GameObject.Find("playing_Car").transform;
			destin = GameObject.Find("parking_area1").transform;
	
		}
	// (int)(0.032*Screen.width): 1920 px gives (int)61.44 = 61.
	iconSize=(int)(0.032f *Screen.width);
	
}

// Update is called once per frame
public void Update () {iconHalfSize = iconSize/2;}
	
	/// <summary>
	/// A linear scale from scene units to map pixels; GetMapPos(500, 200, 500) returns 200, the
	/// map's full width.
	/// </summary>
	public float GetMapPos(float pos,float mapSize,float sceneSize){
		return pos*mapSize/sceneSize;
	}
	
public void FixedUpdate(){
	// Each step adds Time.deltaTime, which inside FixedUpdate is the fixed timestep. Once time
	// reaches timeGap (0.5 s by default), it resets and currentNumber wraps from 3 back to 1.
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
		// The first group only paints the miniMap1 style; the icons go into the second group,
		// whose origin is the map's top-left corner.
		GUI.BeginGroup(new Rect(mapOffSetX,mapOffSetY,mapWidth,mapHeight),miniMap1);
		GUI.EndGroup();
		GUI.BeginGroup(new Rect(mapOffSetX,mapOffSetY,mapWidth,mapHeight),miniMap);
		float mapX = GetMapPos(player.transform.position.x,mapWidth,sceneWidth);
		float mapZ = GetMapPos(player.transform.position.z,mapHeight,sceneHeight);
		
		float guiX = mapX - (iconHalfSize/2);
	
		// The player's vertical position does not use mapHeight or sceneHeight: z 38 maps to y 92,
		// and each 2.25 world units moves it one pixel, so z 128 gives 92-40 = 52.
		float guiZ=92-(player.transform.position.z-38)/2.25f;
		
		// iconSize/3 is integer division, so an iconSize of 61 gives a 20 px box.
		GUI.Box(new Rect(guiX,guiZ,iconSize/3,iconSize/3), string.Empty,playerIcon);
		
	for(int i =0; i<pickPoints.Length;i++)
	{
		// Only active pickup points are drawn.
		if(pickPoints[i].gameObject.active==true)
		{
		Transform temp = pickPoints[i];
		float miniMapX = GetMapPos(temp.transform.position.x,mapWidth,sceneWidth);
		float miniMapZ = GetMapPos(temp.transform.position.z,mapHeight,sceneHeight);
		
		float windowPosX = miniMapX - iconHalfSize;
		float windowPosZ = (miniMapZ*-1) - iconHalfSize +mapHeight;
				
		// Layers accumulate with the phase: 1 draws sourceIcon, 2 adds sourceIconTwo and 3 adds
		// sourceIconThree, all in the same rectangle.
		if(currentNumber ==1)
			GUI.Box(new Rect(windowPosX,windowPosZ,iconSize + x,iconSize + x), string.Empty,sourceIcon);
			
		else if(currentNumber == 2)
		{
		GUI.Box(new Rect(windowPosX,windowPosZ,iconSize + x,iconSize + x), string.Empty,sourceIcon);
		GUI.Box(new Rect(windowPosX,windowPosZ,iconSize + x,iconSize + x), string.Empty,sourceIconTwo);
		}
		else if(currentNumber == 3)
		{
				GUI.Box(new Rect(windowPosX,windowPosZ,iconSize + x,iconSize + x), string.Empty,sourceIcon);
				GUI.Box(new Rect(windowPosX,windowPosZ,iconSize + x,iconSize + x), string.Empty,sourceIconTwo);
				GUI.Box(new Rect(windowPosX,windowPosZ,iconSize + x,iconSize + x), string.Empty,sourceIconThree);
			}
		 } 
		 }
		
		var miniMapDest= GetMapPos(destin.transform.position.x,mapWidth,sceneWidth);
		var miniMapDestZ = GetMapPos(destin.transform.position.z,mapHeight,sceneHeight);
		
		var windowDestX = miniMapDest - iconHalfSize/2; //The square DestIcon
		var windowDestZ = (miniMapDestZ*-1) - iconHalfSize/2 +mapHeight;
		
		// Nothing is drawn for the target while its GameObject is inactive; its box is
		// (iconSize+x)/2, which gives 30 px for an iconSize of 61 with x at its default of 0.
		if(destin.gameObject.active==true)
		{
		if(currentNumber ==1)
			GUI.Box(new Rect(windowDestX,92-(destin.transform.position.z-38)/2.25f,(iconSize+x)/2,(iconSize+x)/2), string.Empty,destinIcon);
			
		else if(currentNumber == 2)
		{
		GUI.Box(new Rect(windowDestX,92-(destin.transform.position.z-38)/2.25f,(iconSize+x)/2,(iconSize+x)/2), string.Empty,destinIcon);
		GUI.Box(new Rect(windowDestX,92-(destin.transform.position.z-38)/2.25f,(iconSize+x)/2,(iconSize+x)/2), string.Empty,destinIconTwo);
		}
		else if(currentNumber == 3)
		{
				GUI.Box(new Rect(windowDestX,92-(destin.transform.position.z-38)/2.25f,(iconSize+x)/2,(iconSize+x)/2), string.Empty,destinIcon);
				GUI.Box(new Rect(windowDestX,92-(destin.transform.position.z-38)/2.25f,(iconSize+x)/2,(iconSize+x)/2), string.Empty,destinIconTwo);
				GUI.Box(new Rect(windowDestX,92-(destin.transform.position.z-38)/2.25f,(iconSize+x)/2,(iconSize+x)/2), string.Empty,destinIconThree);
			}
		}
	
	// Closes the group that holds the icons.
	GUI.EndGroup();
	}
}
