/*
 * Sets up the stage map on load from the stored clear count. It records the positions of unlocked
 * stages and places Armin on the current one. It then scrolls the map to that stage's band, sends
 * MapArea the stage to preview, and enables the buttons of unlocked stages.
 */
using UnityEngine;

public class Map_Area : MonoBehaviour {
	public int Clear_Stage;
	
	public GameObject[] Stage;
	public tk2dSprite[] StageSprite;
	public GameObject Armin;
	public Vector2[] StagePos;
	public GameObject MapArea;
	public int StageInt;
	public GameObject Map;

	// Use this for initialization
	void Start () {
		Time.timeScale=1;
		Clear_Stage = Crypt.GetInt("myClearStage",0);
		Debug.Log("Clear_Stage"+Clear_Stage);
		
		// Stages 0 through Clear_Stage count as unlocked, so Stage, StagePos and StageSprite need
		// at least Clear_Stage+1 entries, up to 37.
		for(int i= 0; i<= 36; i++){
			if(Clear_Stage >= i){
				StagePos[i] = Stage[i].transform.position;
				
			}			
		}
		// With Clear_Stage 4 the marker goes to StagePos[4] at z -1.1; at 36 it stays on stage 35.
		if(Clear_Stage != 36) {
			Armin.transform.position =new Vector3(StagePos[Clear_Stage].x,StagePos[Clear_Stage].y,-1.1f);
		}
		else{
			Armin.transform.position =new Vector3(StagePos[35].x,StagePos[35].y,-1.1f);
		}
		// Clear counts 0 to 4 match no band, so the map keeps its scene position.
		if(Clear_Stage >=5 && Clear_Stage <= 9){
			Map.transform.position =new Vector3(320,1460,0);
		}else if(Clear_Stage >=10 && Clear_Stage <= 12){
			Map.transform.position =new Vector3(320,1960,0);
		}else if(Clear_Stage >=13 && Clear_Stage <= 14){
			Map.transform.position =new Vector3(320,2160,0);
		}else if(Clear_Stage >=15 && Clear_Stage <= 16){
			Map.transform.position =new Vector3(320,2360,0);
		}else if(Clear_Stage >=17 && Clear_Stage <= 18){
			Map.transform.position =new Vector3(320,2660,0);
		}else if(Clear_Stage >=19 && Clear_Stage <= 20){
			Map.transform.position =new Vector3(320,3060,0);
		}else if(Clear_Stage >=21 && Clear_Stage <= 25){
			Map.transform.position =new Vector3(320,3560,0);
		}else if(Clear_Stage >=26 && Clear_Stage <= 29){
			Map.transform.position =new Vector3(320,4200,0);
		}else if(Clear_Stage >=30 && Clear_Stage <= 34){
			Map.transform.position =new Vector3(320,4800,0);
		}else if(Clear_Stage >=35 && Clear_Stage <= 36){
			Map.transform.position =new Vector3(320,5000,0);
		}
		// The preview stage is the one after the last cleared, capped at 36: 4 gives 5, and 36
		// stays 36.
		if(Clear_Stage < 36){
			StageInt = Clear_Stage +1;
		}else{
			StageInt = Clear_Stage;
		}
		
		MapArea.SendMessage("Play_View_Selsect",StageInt);
		for(int i= 0; i<= 36; i++){
			if(Clear_Stage >= i){
				StageSprite[i].SetSprite("botan");
				Stage[i].transform.collider.enabled = true;
			}			
		}
	}
	
	
	
}
