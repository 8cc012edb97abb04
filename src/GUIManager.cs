using UnityEngine;

/// <summary>
/// Gui manager.
/// Manages the display of high level GUIs. Menus, main screens, results screens etc.
/// Setup - attach this script to a camera in your scene. Click the camera and change the properties
/// in the inspector for this script. You'll need to drag various textures and sound clips into the
/// corresponding slots.
/// 
/// Note all the screens check for level availability. Check your build files menu to see what level numbers are loaded.
/// 
/// </summary>


[System.Serializable]
public class MainMenu:  MonoBehaviour {
	public	GUISkin customSkinMainMenu;
	
	//Menu backgrounds without tag on
	public Texture2D		menuBackground;
	public Texture2D		menuHelp1;
	public Texture2D		menuHelp2;
	public Texture2D		menuHelp3;
	public Texture2D		menuHelp4;
	
	public Texture2D		credits1;
	public Texture2D		credits2;
	public Texture2D		credits3;
	public Texture2D		credits4;
	
	//loading page
	public Texture2D		menuLoading;
	
	//button click sound
	public AudioClip		sndButtonClick;
	//========================//
	
	public bool 			loading;
	
	/// <summary>
	/// 0 is the main menu, 1 to 4 the help pages and 5 to 8 the credits. Each page's button moves
	/// to the next value, and the last page of each set returns to 0.
	/// </summary>
	private int 	screenMode ; 
	
	public void  Start (){} 

	public void  Update (){}

	//default command.
	public void  OnGUI (){
		
		// GUI.skin only holds for the current OnGUI call, so it is set on every pass.
		GUI.skin = customSkinMainMenu;
		
		//display main menu
		if (screenMode==0){
			
			//main background wihout tag on
			GUI.Box(new Rect(10,10,512,512), menuBackground);
	
			//---------------------//
			//Level 2
			if (Application.CanStreamedLevelBeLoaded(2)){ 
				//clickable button
				 if (GUI.Button(new Rect(40,160,350,40), "Play:      Baby Steps")){ 
					//sound method
					audio.Play(); 
	
					// The ID given to theOracle is the same build index passed to LoadLevel, so
					// keep the two in step.
					loading=true;
				
					//seting up space object script
					theOracle.currentLevelID = 2; 
					theOracle.currentLevelName= "Baby Steps";
				
					//level jump
					Application.LoadLevel(2);
				}
			}
			else
				GUI.Label(new Rect(40,160,350,40), "Loading Level 1");
	
			//---------------------//
			//Level 5
			if (Application.CanStreamedLevelBeLoaded(5)){
				 // Build index 5 is the second button; the loading labels count by button
				 // position, not by build index.
				 if (GUI.Button(new Rect(40,210,350,40), "Play:  InstaWorld(tm)")){ 
					//sound method
					audio.Play();
					loading=true;
					theOracle.currentLevelID = 5;
					theOracle.currentLevelName = "InstaWorld(tm)";
					Application.LoadLevel(5);
				}
			}
			else 
				GUI.Label(new Rect(40,210,350,40), "Loading Level 2");
			
			//---------------------//
			//Level 3
			if (Application.CanStreamedLevelBeLoaded(3)){
				 if (GUI.Button(new Rect(40,260,350,40), "Play:    Fractalscape")){ 
					//sound method
					audio.Play();
					loading=true;
					theOracle.currentLevelID = 3;
					theOracle.currentLevelName = "Fractalscape";
					Application.LoadLevel(3);
				}
			}
			else 
				GUI.Label(new Rect(40,260,350,40), "Loading Level 3");
	
			//---------------------//
			//Level 4
			if (Application.CanStreamedLevelBeLoaded(4)){
				 if (GUI.Button(new Rect(40,310,350,40), "Play: La Mancha Ridge")){ 
					//sound method
					audio.Play();
					loading=true;
					theOracle.currentLevelID = 4;
					theOracle.currentLevelName = "La Mancha Ridge";
					Application.LoadLevel(4);
				}
			}
			else 
				GUI.Label(new Rect(40,310,350,40), "Loading Level 4");
		
			//seting to GUI mode 1 instruction page 1
			if (GUI.Button(new Rect(40,360,350,40), "How To Fly")){
				//sound method
				audio.Play(); 
				screenMode = 1;
			}

			//exit from game
			if (GUI.Button(new Rect(40,460,160,40), "Quit")){
				// Application.Quit does nothing in the editor or the web player.
				Application.Quit();
			}

			//displays credit page for the game
			if (GUI.Button(new Rect(230,460,160,40), "Credits")){
				//sound method
				audio.Play();
				screenMode = 5;
			}

		}
		
		//=============description pages======================//


		if (screenMode==4){
			// Help pages are shown in the order menuHelp1, menuHelp3, menuHelp4, menuHelp2,
			// following the mode chain 1-2-3-4.
			GUI.Box(new Rect(10,10,512,512), menuHelp2);	
			
			if (GUI.Button(new Rect(230,460,160,40), "Menu >>")){ 
				//sound method
				audio.Play();
				screenMode=0;
			}
		
		}
		
		if (screenMode==3){
			GUI.Box(new Rect(10,10,512,512), menuHelp4);
		
			if (GUI.Button(new Rect(230,460,160,40), "Next >>")){
				//sound method 
				audio.Play();
				screenMode=4;
			}
		
		}
		
		if (screenMode==2){
			GUI.Box(new Rect(10,10,512,512), menuHelp3);
		
			if (GUI.Button(new Rect(230,460,160,40), "Next >>")){ 
				//sound method
				audio.Play();
				screenMode=3;
			}
		
		}
		
		if (screenMode==1){
			GUI.Box(new Rect(10,10,512,512), menuHelp1);	
		
			if (GUI.Button(new Rect(230,460,160,40), "Next >>")){ 
				//sound method
				audio.Play(); 
				screenMode=2;
			}
		}
		
		//=============credit pages======================//
		
		if (screenMode==5){
			GUI.Box(new Rect(10,10,512,512), credits1);
			
			if (GUI.Button(new Rect(230,460,160,40), "Next >>")){ 
				//sound method
				audio.Play(); 
				screenMode = 6;
			}
		
		}
		if (screenMode==6){
			GUI.Box(new Rect(10,10,512,512), credits2);	

			if (GUI.Button(new Rect(230,460,160,40), "Next >>")){ 
				//sound method
				audio.Play(); 
				screenMode=7;
			}
		
		}
		if (screenMode==7){
			GUI.Box(new Rect(10,10,512,512), credits3);

			if (GUI.Button(new Rect(230,460,160,40), "Next >>")){
				//sound method
				audio.Play();
				screenMode=8;
			}
		
		}
		if (screenMode==8){
			GUI.Box(new Rect(10,10,512,512), credits4);
		
			if (GUI.Button(new Rect(230,460,160,40), "Menu >>")){ 
				//sound method
				audio.Play();
				screenMode=0;
			}
		
		}
		
	}
	
	public void Main() {
	}
}

[System.Serializable]
public class BottomLeftPanel:  MonoBehaviour {
	
	public float xPos;
	public float yPos;
	
	//default command sequence when activating.
	public void  Start (){
		//seting paremeters up to guitexture thrust meter.
		xPos=0;
		yPos=Screen.height-256;
		// The inset is offset from the object's transform position. It is read once in Start, so a
		// later screen resize does not move the panel. Example: height 768 gives yPos 512.
		guiTexture.pixelInset = new Rect(xPos , yPos , 256 , 256);
	
		//seting up gui texture visibility
		guiTexture.enabled = true;
	}
	
	public void  Update (){
		
	}
	
	public void Main() {
	}
}

[System.Serializable]
public class BottomLeftIcon:  MonoBehaviour {
	
	public float xPos;
	public float yPos;
	
	//default command sequence when activating.
	public void  Start (){
		//seting up the gui texture position.
		xPos=0;
		// Height 600 gives 488: the 64-px icon plus a 48-px gap below the screen height.
		yPos=Screen.height-64-48;
		guiTexture.pixelInset = new Rect(xPos , yPos , 64 , 64);
	
		//seting up gui texture visibility.
		guiTexture.enabled = true;
	}
	
	public void  Update (){}
	
	public void Main() {
	}
}
