/*
 * Shop button for one artillery type, picked by numButton. Each frame it shows full alpha when
 * GamePlay._iTotalMoney covers GamePlay._iPrice[numButton] and half alpha otherwise. A press while
 * not paused sets GamePlay.move to 2 and, if affordable, spawns the matching Artillery prefab.
 */
using UnityEngine;

public class ButtonShop : MonoBehaviour {
	
	public int numButton;	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Color alpha = transform.renderer.material.color;
		if(GamePlay._iTotalMoney >= GamePlay._iPrice[numButton]){
			alpha.a = 1.0f;
		}
		else{
			// For example, with 150 money and a price of 200, the button shows at alpha 0.5 and a
			// press spawns nothing.
			alpha.a = .5f;
		}
		transform.renderer.material.color = alpha;
	}
	
	void OnMouseDown(){
		if(GamePlay._bPause == true){
			return;
		}
		
		
		// Set on every unpaused press, even when the player cannot afford the item or numButton
		// matches no case.
		GamePlay.move = 2;
		
		switch(numButton){
			case 0:							
				if(GamePlay._iTotalMoney >= GamePlay._iPrice[0]){
					GameObject art = Resources.Load("Artillery0")  as GameObject;
					// The prefab is positioned at x 1000 before Instantiate, so the copy appears
					// there.
					art.transform.position = new Vector3(1000f,0,0);
					Instantiate(art);
					
					GamePlay.isTouchButton = true;
				}
				break;
			
			case 1:
				
				if(GamePlay._iTotalMoney >= GamePlay._iPrice[1]){
					GameObject art = Resources.Load("Artillery1")  as GameObject;
					art.transform.position = new Vector3(1000f,0,0);
					Instantiate(art);
					
					GamePlay.isTouchButton = true;
				}
				break;
			
			case 2:
				
				if(GamePlay._iTotalMoney >= GamePlay._iPrice[2]){
					GameObject art = Resources.Load("Artillery2")  as GameObject;
					art.transform.position = new Vector3(1000f,0,0);
					Instantiate(art);
					
					GamePlay.isTouchButton = true;
				}
				break;
			
		}
	}
	
}
