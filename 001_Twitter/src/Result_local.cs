/*
 * Shows the stored local_meter score as up to five digit sprites named "w" plus the digit, with
 * Meter[0] holding the ones digit.
 */
using UnityEngine;

public class Result_local : MonoBehaviour {
	
	public int LocalScore;
	public tk2dSprite[] Meter;
	// Use this for initialization
	void Start () {
		LocalScore = Crypt.GetInt("local_meter",0);
		
		// The checks don't exclude one another, so a large score passes several blocks that set
		// the same digits again; 1234 skips this one, then shows w1, w2, w3, w4 in Meter[3] down
		// to Meter[0].
		if (LocalScore >= 10000){
			// Each digit is taken with %10, so scores of 100000 or more show only their lowest
			// five digits.
			Meter[4].SetSprite("w"+LocalScore /10000 %10);
			Meter[3].SetSprite("w"+LocalScore /1000 %10);
			Meter[2].SetSprite("w"+LocalScore /100 %10);
			Meter[1].SetSprite("w"+LocalScore /10%10);
			Meter[0].SetSprite("w"+LocalScore /1 %10);
			
			
			for(int i=0;4>=i;i++){
				
				Meter[i].transform.renderer.enabled= true;
			}
		}
		
		
		
		
		if (LocalScore >= 1000){
			Meter[3].SetSprite("w"+LocalScore /1000 %10);
			Meter[2].SetSprite("w"+LocalScore /100 %10);
			Meter[1].SetSprite("w"+LocalScore /10%10);
			Meter[0].SetSprite("w"+LocalScore /1 %10);
			
			
			for(int i=0;3>=i;i++){
				
				Meter[i].transform.renderer.enabled= true;
			}
		}
		
		
		if (LocalScore >= 100){
			Meter[2].SetSprite("w"+LocalScore /100 %10);
			Meter[1].SetSprite("w"+LocalScore /10%10);
			Meter[0].SetSprite("w"+LocalScore /1 %10);
			
			for(int i=0;2>=i;i++){
				
				Meter[i].transform.renderer.enabled= true;
			}
		}	
		
		if (LocalScore >= 10){
			Meter[1].SetSprite("w"+LocalScore /10%10);
			Meter[0].SetSprite("w"+LocalScore /1 %10);
			
			for(int i=0;1>=i;i++){
				
				Meter[i].transform.renderer.enabled= true;
			}
		}	
		
		// Below 10 only Meter[0] is lit; any other unlit sprites keep their scene state.
		if (LocalScore < 10){
			
			Meter[0].SetSprite("w"+LocalScore /1 %10);
			
			Meter[0].transform.renderer.enabled= true;
			
		}
		
		
		
		
	}
	
	
}
