/*
 * Builds and runs one level of a tank game from a text file and drives its menus. Start applies
 * sound settings, the theme and the ground size, then starts ReadFile. ReadFile splits the level
 * file into '$'-separated sections, and GenerateLevel sends each section to a builder by its first
 * line. A Map section freezes time and shows a top-down map; ClickOnSkip resumes play, places the
 * player tank and either starts the game or enters a defence-placing mode that Update handles
 * through tap raycasts. The end-of-level, restart and home handlers save progress in
 * Global.Instance and load scenes through LoadLevel, and the methods share Time.timeScale,
 * PlayerData.game and the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

using Coffee.UIExtensions;
using Tanks;

//This Script Read Level Data File of particular Level, which show position of Player Tank,Objective Positions and Enemy Positions.
public class TextFileReader : MonoBehaviour {


	#region PlayerInfo
	private int inp_ln;
	public PlayerInfo playerInfo;
	#endregion
	
	//Objects get Spawn from TextFile
	public GameObject Cube,BreakableCube, WayPoint,Enemy,EnemyGenerationEffect;
	public Light ElectricLight;
	public GameObject PlayerTank,EnemyTank;
	public List<List<char>> LevelReader= new List<List<char>>();

	//List For Storing Objects
	public List<GameObject> WayPoints=new List<GameObject>();

	#region Button
	public List<Button> Buttons=new List<Button>();
	#endregion

	/// <summary>
	/// Assigned in Start, so it refers to the TextFileReader whose Start ran most recently.
	/// </summary>
	public static TextFileReader instance;
	public int TotalEnemy;

	#region PopUpScreen
	public GameObject GameOverPannel, NextGamePannel;
	#endregion 

	//some global variables
	public GameObject Plane, Canon_Tower, Simple_Turrent, Double_Fire_Enemy, Follow_Fire_Enemy, Missile_Fire_Enemy, Single_Fire_Enemy,Laser_Fire_Enemy, MapView, GameView;
	/// <summary>
	/// Lines of the PlayerTank section without the header. GenerateLevel only stores them;
	/// ClickOnSkip applies them once the map view is dismissed.
	/// </summary>
	public string[] GeneratePlayer;
	public GameObject DoubleJoyStick,TankUpPart,TankDownPart;
	public Text TotalTank,RemainingTank;
	/// <summary>
	/// TotalNumberOfTank keeps the enemy count read at load, while TotalDestroyTank is recomputed
	/// from it in UpdateNumberOfEnemy.
	/// </summary>
	public int TotalNumberOfTank=0,TotalDestroyTank=0;

	#region Theme and Background Setup
	public GameObject Ground;
	public GameObject Fog;
	public List<Mesh> TankType=new List<Mesh>();
	public List<Texture> TankTextures=new List<Texture>();
	public List<GameObject> ExtraWeapon=new List<GameObject>();
	public List<GameObject> Defences = new List<GameObject>();
	public List<GameObject> AllEnemies = new List<GameObject>();
	public List<Image> Stars=new List<Image>();
	public List<Image> GlowRing=new List<Image>();
	public List<GameObject> BackGrounds=new List<GameObject>();
	public List<Material> ThemeWallMaterial = new List<Material>();
	public List<Material> ThemeBackgroundMaterial = new List<Material>();
	#endregion
	public GameObject Top,PausePannel,MusicSwitch,SoundSwitch,SingleStickControllerCheck,DoubleStickControllerCheck;
	public Sprite SwitchOn,SwitchOff;
	public GameObject BombButton,MissileButton;
	public bool AllowTOPutDefence=false;
	public List<GameObject> AllDefence=new List<GameObject>();
	public Text Objective2,Win_Obj2;
	/// <summary>
	/// Bullet budget, set to five per enemy in SetTotalNumberOfEnemy and compared with
	/// TotalFireBullet when stars are awarded.
	/// </summary>
	public int AllowToWeastBullet;
	public int TotalFireBullet;
	public Sprite GoldStar;
	public List<string> Messages=new List<string>();
	public string[] Mapdata;
	/// <summary>
	/// Lets ClickOnSkip position the player from file data only the first time; later skips after
	/// reopening the map leave the tank where it is.
	/// </summary>
	public bool AllowToResetPlayer=true;
	public Text TotalBomb, TotAlMissile;
	public GameObject MassageScreen;
	public Text MassageText;
	/// <summary>
	/// While true, Update treats a short tap or click as a request to drop a defence;
	/// WaitForRealSeconds sets it and WaitForSetPlaceDefanceFalse clears it.
	/// </summary>
	public bool PlaceDefence=false;
	public Text TotalBullet, WeastBullet;
	public GameObject PutDefenceScreen;
	public GameObject LoadingScreenWorld,LoadingScreenCanvas;
	public Image LoadingImage;
	public Text PlayerAlert;
	public Sprite GreenCheck;
	public GameObject IntroductionScreen;
	public bool GameComplete=false;
	public GameObject Objectivescreen;
	/// <summary>
	/// Holds the press start time, then is overwritten with the press duration on release.
	/// </summary>
	public float DefencePutTime=0f;
	public List<Image> Objectives=new List<Image>();
	public GameObject SceneReloadPannel;
	public GameObject Boundry;

    #region AudioSources
    private AudioSource[] allAudioSources;
    #endregion

    #region Methods-----
    void Start () {	

		// The destroyed-tank counter starts at zero; UpdateNumberOfEnemy rewrites it.
		RemainingTank.text="00";
		// With sound off, the same three sources that ClickOnSoundSwitch toggles are muted here.
		if(!Global.Instance.Sound){
			GetComponent<AudioSource>().volume=0;
			NextGamePannel.GetComponent<AudioSource>().volume=0;
			PlayerTank.GetComponent<Tanks.TankControllers.TankMovement>().m_MovementAudio.volume=0;
		}

		// The "Global" object's AudioSource carries the music; playback starts only when music is
		// enabled and the source is not already playing, so a running track is not restarted.
		GameObject.Find("Global").GetComponent<AudioSource>().volume=0.5f;
		if(Global.Instance.Music && !GameObject.Find("Global").GetComponent<AudioSource>().isPlaying){
			GameObject.Find("Global").GetComponent<AudioSource>().Play();
		}

		// Clearing the flag first means the introduction screen is shown once for as long as this
		// Global state lives.
		if(Global.Instance.Introduction){
			Global.Instance.Introduction=false;
			IntroductionScreen.SetActive(true);
		}
			//setting gloable values
			this.AllowToResetPlayer=true;
			instance=this;
			
			// currentlevel is zero-based, so +1 gives the level number used for ranges and file
			// names; currentlevel 0 gives Level1.txt, the first theme and ground scale 8,1,10.
			// SetTheme runs before SetLevel because it changes the wall prefab that the builders
			// instantiate.
			this.SetTheme(Global.Instance.currentlevel+1);
			this.SetUpGround(Global.Instance.currentlevel+1);
			this.SetLevel(Global.Instance.currentlevel+1);
			this.SetController();
			this.SetPlayerType();
			// WaitForSeconds counts scaled time, so if the Map section has already set
			// Time.timeScale to 0, the reload panel stays until ClickOnSkip restores time.
			StartCoroutine(this.DestroySceneReloadPannel());

    }

	IEnumerator DestroySceneReloadPannel(){
		yield return new WaitForSeconds(1f);
		Destroy(this.SceneReloadPannel);
	}

	//Set Up Ground data along with level number
	public void SetUpGround(int level){
		// Picks the ground scale by level band, for example level 12 gives 12,1,12. Levels below 1
		// leave the scale unchanged.
		if(level>=1 && level<=10){
			Ground.transform.localScale=new Vector3(8,1,10);	
		}
		else if(level>=11 && level<=15){
			Ground.transform.localScale=new Vector3(12,1,12);		
		}
		else if(level>=16 && level<=20){
			Ground.transform.localScale=new Vector3(12,10,18);		
		}
		else if(level>=21 && level<=30){
			Ground.transform.localScale=new Vector3(15,10,18);		
		}
		else if(level>=31){
			Ground.transform.localScale=new Vector3(15,1,24);		
		}
	}

	//Present Tank type
	public void SetPlayerType(){
		// Finds the first equipped tank among the five slots and gives its mesh to the upper part;
		// i stays 0 when none is equipped. Tanks 2 and 4 hide the first child of the upper part,
		// and tank 2 also moves it.
		Material[] mats;
		int i=0;
		for(int j=0;j<5;j++){
			if(Global.Instance.TankItemEquipped[j]){
				i=j;
				this.TankUpPart.GetComponent<MeshFilter>().mesh=this.TankType[j];
				if(j==2 || j==4){
					this.TankUpPart.transform.GetChild(0).gameObject.SetActive(false);
					if(j==2){
						this.TankUpPart.transform.localPosition=new Vector3(0,0.52f,0.55f);
					}
				}
				break;
			}
		}
		
		// For tank i, every equipped slot in a category is applied with no break, so when several
		// are equipped the highest slot wins.
		for(int j=0;j<5;j++){
			if(Global.Instance.movementSpeedItems[i].Equipped[j]){
				mats = this.TankDownPart.GetComponent<MeshRenderer>().materials;
				// The renderer's materials array is edited and then assigned back, because
				// changing the returned array alone does not update the renderer.
				mats[0].mainTexture = Global.Instance.movementSpeedItems[i].MovementSpeedTexture[j];
				this.TankDownPart.GetComponent<MeshRenderer>().materials = mats;	
				this.PlayerTank.GetComponent<Tanks.TankControllers.TankMovement>().movement_speed=Global.Instance.movementSpeedItems[i].SpeedAmount[j];
			}
			if(Global.Instance.helthItems[i].Equipped[j]){
				this.PlayerTank.GetComponent<Tanks.TankControllers.TankHealth>().m_StartingHealth=Global.Instance.helthItems[i].HelthAmount[j];
			}
			if(Global.Instance.tankDamageItems[i].Equipped[j]){
				mats = this.TankUpPart.GetComponent<MeshRenderer>().materials;
				mats[0].mainTexture = Global.Instance.tankDamageItems[i].TankDamageTexture[j];
				this.TankUpPart.GetComponent<MeshRenderer>().materials = mats;	
				this.PlayerTank.GetComponent<FireBullet>().Damage=Global.Instance.tankDamageItems[i].DamageAmount[j];
			}
		}

		// The first equipped extra weapon is enabled; when there is none, the default Top part is
		// shown instead.
		bool flag=false;
		for(int j=0;j<5;j++){
			if(Global.Instance.extraWeapons[i].Equipped[j]){
				flag=true;
				this.ExtraWeapon[j].SetActive(true);
				break;
			}
		}
		if(!flag){
			this.Top.SetActive(true);
		}
		
	}
	

	/// <summary>
	/// Only starts the coroutine; the sections are built in the order they appear in the file.
	/// </summary>
	public void SetLevel(int levelno){
		StartCoroutine(this.ReadFile(levelno));
	}


	//===============================================================
	//Read Data From Level Txt File using Streaming Asset Path
	IEnumerator ReadFile(int level){
		#region Android or Desktop File System
		// On Android the streaming assets sit inside the app package and cannot be read through
		// File, so they are fetched with WWW; if the fetch reports an error, nothing is built.
		if(Application.platform==RuntimePlatform.Android){
			WWW data = new WWW(Application.streamingAssetsPath+ "/Level"+level+".txt");
			yield return data;
			if(string.IsNullOrEmpty(data.error)){
				string datatext=data.text;
				// Sections are split on '$', each section is split into lines, and empty lines are
				// dropped; "$TotalEnemy\n4\n" becomes ["TotalEnemy","4"], whose first entry names
				// the category.
				string[] GameObjects=datatext.Split('$'); 
				for(int i=0;i<GameObjects.Length;i++){
					string[] ArrayGameObjectDataFromTxTFile=GameObjects[i].Split('\n');
					ArrayGameObjectDataFromTxTFile=ArrayGameObjectDataFromTxTFile.Where(item=>item!=string.Empty).ToArray();
					this.GenerateLevel(ArrayGameObjectDataFromTxTFile);
				}
			}
		}
		else{
			//Assets/StreamingAssets/Level1.txt
			if(File.Exists(Application.streamingAssetsPath+"/Level"+level+".txt")){
			string datatext= File.ReadAllText(Application.streamingAssetsPath+"/Level"+level+".txt");
			string[] GameObjects=datatext.Split('$'); 
				for(int i=0;i<GameObjects.Length;i++){
					string[] ArrayGameObjectDataFromTxTFile=GameObjects[i].Split('\n');
					ArrayGameObjectDataFromTxTFile=ArrayGameObjectDataFromTxTFile.Where(item=>item!=string.Empty).ToArray();
					this.GenerateLevel(ArrayGameObjectDataFromTxTFile);
				}
			}
		}
		#endregion
	}
	//===============================================================
	public void GenerateLevel(string[] Catagory){
		// The first line picks the builder, which receives the remaining lines without the header.
		// Unknown headers are ignored, and "Piller" lines are built as unbreakable walls.
		switch(Catagory[0])
		{
			case "Planes":
				Catagory=Catagory.Where((item,index)=> index!=0).ToArray();
				this.GenerateGround(Catagory);
				break;
			case "U_Walls":
				Catagory=Catagory.Where((item,index)=> index!=0).ToArray();
				this.GenerateUnbreakableWalls(Catagory);
				break;
			case "Piller":
				Catagory=Catagory.Where((item,index)=> index!=0).ToArray();
				this.GenerateUnbreakableWalls(Catagory);
				break;
			case "B_Walls":
				Catagory=Catagory.Where((item,index)=> index!=0).ToArray();
				this.GenerateBreakableWalls(Catagory);
				break;
			case "PlayerTank":
				// The player is not placed here; ClickOnSkip does that later from this stored
				// data.
				this.GeneratePlayer=Catagory.Where((item,index)=> index!=0).ToArray();
				break;	
			case "EnemyTank":
				Catagory=Catagory.Where((item,index)=> index!=0).ToArray();
				this.GenerateEnemy(Catagory);
				break;	
			case "CanonTower":
				Catagory=Catagory.Where((item,index)=> index!=0).ToArray();
				this.GenerateCanonTower(Catagory);
				break;
			case "SimpleTurrent":
				Catagory=Catagory.Where((item,index)=> index!=0).ToArray();
				this.GenerateSimpleTurrent(Catagory);
				break;		
			case "TotalEnemy":
				Catagory=Catagory.Where((item,index)=> index!=0).ToArray();
				this.SetTotalNumberOfEnemy(Catagory);
				break;	
			case "Map":
				Catagory=Catagory.Where((item,index)=> index!=0).ToArray();
				// The Map section's first line holds "x y z size" for the top-down camera.
				this.Mapdata=Catagory;
				this.LookAtMapView();
				break;
		}
			
	}

	/// <summary>
	/// Shows the map, hides the game view, pauses scaled time and points the main camera straight
	/// down from the stored position. The fourth value must be integer text because it goes through
	/// int.Parse.
	/// </summary>
	public void LookAtMapView(){
		
				this.MapView.SetActive(true);
				this.GameView.SetActive(false);
				Time.timeScale=0;
				string[] CamerData=this.Mapdata[0].Split(' ');
				Camera.main.transform.position=new Vector3(float.Parse(CamerData[0]),float.Parse(CamerData[1]),float.Parse(CamerData[2]));
				Camera.main.transform.rotation=Quaternion.Euler(new Vector3(90,0,0));
				Camera.main.orthographicSize=int.Parse(CamerData[3]);
		
	}


	/// <summary>
	/// Repeats the map setup from the stored Mapdata so the player can reopen the map; it needs a
	/// Map section to have been loaded.
	/// </summary>
	public void ClickOnMapButton(){
		
				this.MapView.SetActive(true);
				this.GameView.SetActive(false);
				Time.timeScale=0;
				string[] CamerData=this.Mapdata[0].Split(' ');
				Camera.main.transform.position=new Vector3(float.Parse(CamerData[0]),float.Parse(CamerData[1]),float.Parse(CamerData[2]));
				Camera.main.transform.rotation=Quaternion.Euler(new Vector3(90,0,0));
				Camera.main.orthographicSize=int.Parse(CamerData[3]);
		
	}


	#region Generate Level Elements from Text File
	/// <summary>
	/// Each line reads "px py pz sx sy sz", for example "0 0 0 2 1 2". The plane is parented under
	/// the object named "pasted__group", takes that local position and scale, gets identity
	/// rotation and is marked static.
	/// </summary>
	public void GenerateGround(string[] GroundData){
			for(int i=0;i<GroundData.Length;i++){
					string[] values=GroundData[i].Split(' ');
					GameObject Plane=Instantiate(this.Plane) as GameObject;
					Plane.transform.SetParent(GameObject.Find("pasted__group").transform);
					Plane.transform.localPosition=new Vector3(float.Parse(values[0]),float.Parse(values[1]),float.Parse(values[2]));
					Plane.transform.localScale=new Vector3(float.Parse(values[3]),float.Parse(values[4]),float.Parse(values[5]));
					Plane.transform.localRotation=Quaternion.identity;
					Plane.isStatic=true;
			}
		}

	/// <summary>
	/// Uses the same six-number line format, parented under "Levels"; the rotation is left as the
	/// prefab has it.
	/// </summary>
	public void GenerateUnbreakableWalls(string[] UnbreakableWallsData){
			for(int i=0;i<UnbreakableWallsData.Length;i++){
					string[] values=UnbreakableWallsData[i].Split(' ');
					GameObject Plane=Instantiate(this.Cube) as GameObject;
					Plane.transform.SetParent(GameObject.Find("Levels").transform);
					Plane.transform.localPosition=new Vector3(float.Parse(values[0]),float.Parse(values[1]),float.Parse(values[2]));
	                Plane.transform.localScale=new Vector3(float.Parse(values[3]),float.Parse(values[4]),float.Parse(values[5]));
	                Plane.isStatic=true;
			}
	}

	/// <summary>
	/// Same format and parent as the unbreakable walls, but uses the BreakableCube prefab.
	/// </summary>
	public void GenerateBreakableWalls(string[] BreakableWallsData){
			for(int i=0;i<BreakableWallsData.Length;i++){
					string[] values=BreakableWallsData[i].Split(' ');
					GameObject Plane=Instantiate(this.BreakableCube) as GameObject;
					Plane.transform.SetParent(GameObject.Find("Levels").transform);
					Plane.transform.localPosition=new Vector3(float.Parse(values[0]),float.Parse(values[1]),float.Parse(values[2]));
	                Plane.transform.localScale=new Vector3(float.Parse(values[3]),float.Parse(values[4]),float.Parse(values[5]));
	                Plane.isStatic=true;
			}
	}

	/// <summary>
	/// Reads only the first line, "x y z rx ry rz", as world position and Euler angles. ClickOnSkip
	/// sets the orthographic size to 40 right after calling this.
	/// </summary>
	public void GeneratePlayerTank(string[] PlayerTankData){
				string[] values=PlayerTankData[0].Split(' ');
				this.PlayerTank.transform.position=new Vector3(float.Parse(values[0]),float.Parse(values[1]),float.Parse(values[2]));
				this.PlayerTank.transform.rotation=Quaternion.Euler(new Vector3(float.Parse(values[3]),float.Parse(values[4]),float.Parse(values[5])));
				Camera.main.orthographicSize=35;
	}

	/// <summary>
	/// Passes the line index along so each spawned enemy gets a distinct name within this section.
	/// </summary>
	public void GenerateEnemy(string[] EnemyData){
		for(int i=0;i<EnemyData.Length;i++){
					string[] values=EnemyData[i].Split(' ');
					this.GenerateDifferentTypeOfEnemy(values,i);
		}
	}

	/// <summary>
	/// Each line reads "x y z rx ry rz type health damage"; the type letter s, d, m, f or l picks
	/// the prefab. Fire delay is a random float from 1.5 to 2.0. Speed uses the integer
	/// Random.Range, whose maximum is exclusive, so it is 2 or 3.
	/// </summary>
	public void GenerateDifferentTypeOfEnemy(string[] values,int i){
			GameObject EneyTank=null;
			switch(values[6]){
				case "s": 
					EneyTank=this.Single_Fire_Enemy;
					break;	
				case "d":
					EneyTank=this.Double_Fire_Enemy;
					break;
				case "m":
					EneyTank=this.Missile_Fire_Enemy;
					break;
				case "f":
					EneyTank=this.Follow_Fire_Enemy;
					break;	
				case "l":
					EneyTank=this.Laser_Fire_Enemy;
					break;		
			}
			// The position is local to "Levels", but the rotation is set in world space.
			GameObject Plane=Instantiate(EneyTank) as GameObject;
			Plane.transform.SetParent(GameObject.Find("Levels").transform);
			Plane.transform.localPosition=new Vector3(float.Parse(values[0]),float.Parse(values[1]),float.Parse(values[2]));
			Plane.transform.rotation=Quaternion.Euler(new Vector3(float.Parse(values[3]),float.Parse(values[4]),float.Parse(values[5])));
			// Names run EnemyTank0, EnemyTank1 and so on, counted within one EnemyTank section.
			Plane.name="EnemyTank"+i;
			Plane.GetComponent<AIPLayerMovement>().Fire_Delay=Random.Range(1.5f,2.0f);
			Plane.GetComponent<AIPLayerMovement>().movementSpeed=Random.Range(2,4);
			Plane.GetComponent<AIPLayerMovement>().Helth=float.Parse(values[7]);
			Plane.GetComponent<AIPLayerMovement>().Damage=float.Parse(values[8]);
			AllEnemies.Add(Plane);
	}

	/// <summary>
	/// Reads the first line as the enemy count and sets the bullet budget to five times that. With
	/// 4 enemies the labels read "/04" and "/020", and Win_Obj2 drops the leading "2. " to show
	/// "Complete Level With 20 Bullets".
	/// </summary>
	public void SetTotalNumberOfEnemy(string[] NumberOfEnemyData){
			TotalEnemy=int.Parse(NumberOfEnemyData[0]);
			TotalNumberOfTank=this.TotalEnemy;
			TotalDestroyTank=0;
			this.TotalTank.text="/"+TotalEnemy.ToString("00");
			this.AllowToWeastBullet=TotalEnemy*5;
			Objective2.text="2. Complete Level With "+this.AllowToWeastBullet+" Bullets";
			this.Objectivescreen.SetActive(true);
			Win_Obj2.text=Objective2.text.Substring(3, Objective2.text.Length-3);
			TotalBullet.text="/"+this.AllowToWeastBullet.ToString("000");
			WeastBullet.text="000";
	}

	/// <summary>
	/// Each line reads "x y z health damage". The tower has no parent, so its local position is its
	/// world position.
	/// </summary>
	public void GenerateCanonTower(string[] CanonTowerData){
			for(int i=0;i<CanonTowerData.Length;i++){
					string[] values=CanonTowerData[i].Split(' ');
					GameObject Plane=Instantiate(this.Canon_Tower) as GameObject;
					Plane.transform.localPosition=new Vector3(float.Parse(values[0]),float.Parse(values[1]),float.Parse(values[2]));
					Plane.GetComponent<HundleRobotEnemy>().Helth=float.Parse(values[3]);
					Plane.GetComponent<HundleRobotEnemy>().Damage=float.Parse(values[4]);
					AllEnemies.Add(Plane);
			}
	}

	/// <summary>
	/// Each line reads "x y z rx ry rz"; unlike cannon towers, turrets get no health or damage from
	/// the file.
	/// </summary>
	public void GenerateSimpleTurrent(string[] SimpleTurrentData){
			for(int i=0;i<SimpleTurrentData.Length;i++){
					string[] values=SimpleTurrentData[i].Split(' ');
					GameObject Plane=Instantiate(this.Simple_Turrent) as GameObject;
					Plane.transform.localPosition=new Vector3(float.Parse(values[0]),float.Parse(values[1]),float.Parse(values[2]));
					Plane.transform.rotation=Quaternion.Euler(new Vector3(float.Parse(values[3]),float.Parse(values[4]),float.Parse(values[5])));
					AllEnemies.Add(Plane);
			}
	}
	#endregion Generate Level Elements from Text File

	//Setting the Theme according to Earth(level 1-10),Space(11-20),NiteSpace(21-30);
	public void SetTheme(int themeno){
		if(themeno>=1 && themeno<=10){
			Material[] mats = Cube.GetComponent<MeshRenderer> ().sharedMaterials;
			mats[0]=ThemeWallMaterial[0];
			Cube.GetComponent<MeshRenderer> ().sharedMaterials=mats;
			for(int j=0;j<BackGrounds.Count;j++){
				Material[] mas = BackGrounds[j].GetComponent<MeshRenderer> ().materials;
				mas[0]=ThemeBackgroundMaterial[0];
				BackGrounds[j].GetComponent<MeshRenderer> ().materials=mas;
			}
		}
		else if(themeno>=11 && themeno<=20){
			Material[] mats = Cube.GetComponent<MeshRenderer> ().sharedMaterials;
			mats[0]=ThemeWallMaterial[1];
			Cube.GetComponent<MeshRenderer> ().sharedMaterials=mats;
			for(int j=0;j<BackGrounds.Count;j++){
				Material[] mas = BackGrounds[j].GetComponent<MeshRenderer> ().materials;
				mas[0]=ThemeBackgroundMaterial[1];
				BackGrounds[j].GetComponent<MeshRenderer> ().materials=mas;
			}
		}
		else if(themeno>=21 && themeno<=30){
			Material[] mats = Cube.GetComponent<MeshRenderer> ().sharedMaterials;
			mats[0]=ThemeWallMaterial[2];
			Cube.GetComponent<MeshRenderer> ().sharedMaterials=mats;
			for(int j=0;j<BackGrounds.Count;j++){
				Material[] mas = BackGrounds[j].GetComponent<MeshRenderer> ().materials;
				mas[0]=ThemeBackgroundMaterial[2];
				BackGrounds[j].GetComponent<MeshRenderer> ().materials=mas;
			}
		}
		else if(themeno>=31 && themeno<=40){
			Material[] mats = Cube.GetComponent<MeshRenderer> ().sharedMaterials;
			mats[0]=ThemeWallMaterial[3];
			Cube.GetComponent<MeshRenderer> ().sharedMaterials=mats;
			for(int j=0;j<BackGrounds.Count;j++){
				Material[] mas = BackGrounds[j].GetComponent<MeshRenderer> ().materials;
				mas[0]=ThemeBackgroundMaterial[3];
				BackGrounds[j].GetComponent<MeshRenderer> ().materials=mas;
			}
		}
		else if(themeno>=41 && themeno<=50){
			Material[] mats = Cube.GetComponent<MeshRenderer> ().sharedMaterials;
			mats[0]=ThemeWallMaterial[4];
			Cube.GetComponent<MeshRenderer> ().sharedMaterials=mats;
			for(int j=0;j<BackGrounds.Count;j++){
				Material[] mas = BackGrounds[j].GetComponent<MeshRenderer> ().materials;
				mas[0]=ThemeBackgroundMaterial[4];
				BackGrounds[j].GetComponent<MeshRenderer> ().materials=mas;
			}
		}
	}

	/// <summary>
	/// Activates the given object after one scaled second.
	/// </summary>
	IEnumerator GenerateEnemy(GameObject enmy){
		yield return new WaitForSeconds(1);
		enmy.SetActive(true);
	}

	//===================================Buttons====================================

	public void Reload(){
		this.LoadingScreenWorld.SetActive(true);
		this.LoadingScreenCanvas.SetActive(true);
		this.LoadingScreenWorld.transform.position=Camera.main.transform.position;
		this.LoadingScreenWorld.transform.rotation=Camera.main.transform.rotation;
		Camera.main.orthographicSize=5;
		StartCoroutine(this.LoadLevel(SceneManager.GetActiveScene().name));
	}

	/// <summary>
	/// Shows a random line from Messages as the alert, then opens the game-over panel two scaled
	/// seconds later.
	/// </summary>
	public void GameOver(){
		this.PlayerAlert.text=Messages[Random.Range(0,Messages.Count)];
		StartCoroutine(this.WaitForGameOver());
	}

	IEnumerator WaitForGameOver(){
		yield return new WaitForSeconds(2);
		this.GameOverPannel.SetActive(true);
	}


	/// <summary>
	/// Marks the game complete and starts star scoring. Achievements fire on completing levels 1,
	/// 5, 15, 30 and 50, as indices 0 to 4. The unlocked index is capped at 49: currentlevel 48
	/// unlocks 49, and 49 re-unlocks 49.
	/// </summary>
	public void NextLevel()
	{
		this.GameComplete=true;
		StartCoroutine(this.SetDelayForNextlevel());
		switch(Global.Instance.currentlevel+1){
      			case 1:
      				CustomAchivement.Instance.SetLevelCompleteAchivement(0);
      				break;
      			case 5:
      				CustomAchivement.Instance.SetLevelCompleteAchivement(1);
      				break;
      			case 15:
      				CustomAchivement.Instance.SetLevelCompleteAchivement(2);
      				break;
      			case 30:
      				CustomAchivement.Instance.SetLevelCompleteAchivement(3);
      				break;
      			case 50:
      				CustomAchivement.Instance.SetLevelCompleteAchivement(4);
      				break;
      	}
		Global.Instance.levels[Global.Instance.currentlevel<=48 ? Global.Instance.currentlevel+1 : 49].Lock=false;
		Global.Instance.SetLevelLockData(Global.Instance.currentlevel+1);
	}

	IEnumerator SetDelayForNextlevel(){
			yield return new WaitForSeconds(2);
			// star starts at 1, the first slot, and each met objective fills Stars[star] and then
			// moves on. Meeting both objectives stores 3, but meeting only the health goal still
			// fills Stars[1] together with Objectives[1].
			int star=1;
			if(this.AllowToWeastBullet>=this.TotalFireBullet){
				this.Stars[star].GetComponent<Image>().sprite=GoldStar;
				this.Stars[star].gameObject.GetComponent<UIShiny>().enabled=true;
				Objectives[0].sprite=GreenCheck;
				this.GlowRing[star].gameObject.SetActive(true);
				star=star+1;
			}

			// The health objective passes when m_StartingHealth divided by TotalHelth is at least
			// 0.25; for example 30 over 100 gives 0.3.
			if((this.PlayerTank.GetComponent<Tanks.TankControllers.TankHealth>().m_StartingHealth/this.PlayerTank.GetComponent<Tanks.TankControllers.TankHealth>().TotalHelth)>=0.25f){
				this.Stars[star].GetComponent<Image>().sprite=GoldStar;
				this.Stars[star].gameObject.GetComponent<UIShiny>().enabled=true;
				Objectives[1].sprite=GreenCheck;
				this.GlowRing[star].gameObject.SetActive(true);
				star=star+1;
			}


			// The saved star count only ever rises, so replaying a level with a worse result keeps
			// the best score.
			if(Global.Instance.levels[Global.Instance.currentlevel].Star<star){
					Global.Instance.levels[Global.Instance.currentlevel].Star=star;
					Global.Instance.SetLevelStarData(Global.Instance.currentlevel);
			}

			GameObject.Find("Global").GetComponent<AudioSource>().Stop();
			this.NextGamePannel.SetActive(true);
			print("Global.Instance.currentlevel  ===>>> "+Global.Instance.currentlevel);
			// currentlevel 49 is the fiftieth and last level, so the congratulations message
			// follows three seconds after the panel appears.
			if(Global.Instance.currentlevel>=49){
				print("Last level completed");
				yield return new WaitForSeconds(3);
				this.ShowMassageScreen("Congratulations, You Have Completed All Levels.","Congratulations");
			}
	}

	/// <summary>
	/// Time.timeScale is reset to 1 because LoadLevel waits with WaitForSeconds, which would not
	/// advance while paused. Every AudioSource in the scene is muted before the reload.
	/// </summary>
	public void Restart(){
	
    	GoogleMobileAdsDemoScript.Instance.ShowInterstitial();
		Camera.main.GetComponent<CameraMovement>().enabled=false;
		Time.timeScale=1;
                allAudioSources = FindObjectsOfType<AudioSource>();
                foreach (AudioSource audioS in allAudioSources){
                  audioS.volume =0;
                }
		this.LoadingScreenWorld.SetActive(true);
		this.LoadingScreenCanvas.SetActive(true);
		this.LoadingScreenWorld.transform.position=Camera.main.transform.position;
		this.LoadingScreenWorld.transform.rotation=Camera.main.transform.rotation;
		Camera.main.orthographicSize=5;
		StartCoroutine(this.LoadLevel(SceneManager.GetActiveScene().name));
					
	}

	/// <summary>
	/// The analytics event fires only when the PlayerPrefs key "FireBaseSetup" is 1 and is named by
	/// the completed level number; with currentlevel 2 the event ends in "_3", and currentlevel
	/// then becomes 3 before "LevelScreen" loads.
	/// </summary>
	public void GenerateNextLevel(){

    	GoogleMobileAdsDemoScript.Instance.ShowInterstitial();

    	this.MapView.SetActive(false);
    	this.GameView.SetActive(false);
    	this.NextGamePannel.SetActive(false);
    	if(PlayerPrefs.GetInt("FireBaseSetup",0)==1){
    		FirebaseAnalytics.LogEvent("ArmyTank_CompleteLevel_"+(Global.Instance.currentlevel+1),string.Empty,1);
    	}
		Global.Instance.currentlevel++;
		this.LoadingScreenWorld.SetActive(true);
		this.LoadingScreenCanvas.SetActive(true);
		this.LoadingScreenWorld.transform.position=Camera.main.transform.position;
		this.LoadingScreenWorld.transform.rotation=Camera.main.transform.rotation;
		Camera.main.orthographicSize=5;
		StartCoroutine(this.LoadLevel("LevelScreen"));
	}

	/// <summary>
	/// GameObject.Find only finds active objects, so "HUDCanvas" must be active at this point.
	/// AsyncOperation.progress stops at 0.9 until the scene activates, so adding 0.1 lets the bar
	/// reach full.
	/// </summary>
	IEnumerator LoadLevel(string Levelname){
		GameObject.Find("HUDCanvas").SetActive(false);
		yield return new WaitForSeconds(1); 
		AsyncOperation Playpro=SceneManager.LoadSceneAsync(Levelname);
		while(!Playpro.isDone){
			LoadingImage.fillAmount=Playpro.progress+0.1f;
			yield return null;
		}
	}

    /// <summary>
    /// Takes the same steps as Restart, but loads the "LevelScreen" scene instead of reloading the
    /// current one.
    /// </summary>
    public void GoToHome()
    {
     	GoogleMobileAdsDemoScript.Instance.ShowInterstitial();
		Camera.main.GetComponent<CameraMovement>().enabled=false;
		Time.timeScale=1;
                allAudioSources = FindObjectsOfType<AudioSource>();
                foreach (AudioSource audioS in allAudioSources){
                  audioS.volume =0;
                }
		this.LoadingScreenWorld.SetActive(true);
		this.LoadingScreenCanvas.SetActive(true);
		this.LoadingScreenWorld.transform.position=Camera.main.transform.position;
		this.LoadingScreenWorld.transform.rotation=Camera.main.transform.rotation;
		Camera.main.orthographicSize=5;
		StartCoroutine(this.LoadLevel("LevelScreen"));
    }


   	/// <summary>
   	/// Closes the map, resumes time, places the player the first time, and puts the camera at a
   	/// fixed offset of 26,80,-30 from the tank. The Bomb and Missile buttons appear only when their
   	/// Global flags are set.
   	/// </summary>
   	public void ClickOnSkip(){
	   	Time.timeScale=1;
   		this.MapView.SetActive(false);
		this.PlayerTank.SetActive(true);
		if(this.AllowToResetPlayer){
			this.AllowToResetPlayer=false;
			this.GeneratePlayerTank(this.GeneratePlayer);
		}
		
		Camera.main.transform.position=PlayerTank.transform.position+new Vector3(26f,80f,-30f);
		Camera.main.transform.rotation=Quaternion.Euler(new Vector3(40,-45,0));
		Camera.main.orthographicSize=40;
		this.GameView.SetActive(true);
		if(Global.Instance.Bomb){
			BombButton.SetActive(true);
		}
		if(Global.Instance.Missile){
			MissileButton.SetActive(true);
		}

		if(Global.Instance.Defence){
			// Placing defences is enabled after half a real second; the camera can scroll
			// meanwhile, and the boundary stays off until a defence is placed.
			StartCoroutine(this.WaitForRealSeconds(0.5f));
			this.PutDefenceScreen.SetActive(true);
			StartCoroutine(this.HideDefenceMassage(2f));
			Camera.main.GetComponent<ScrollMap>().enabled=true;
		}
		else{
			this.Boundry.SetActive(true);
			// Without a defence to place, the boundary turns on and the game state switches to
			// GameStart after half a scaled second.
			StartCoroutine(this.WaitForGameStart());
		}
		
   	}

   	/// <summary>
   	/// Uses realtimeSinceStartup, so the delay still elapses while Time.timeScale is 0.
   	/// </summary>
   	public IEnumerator WaitForRealSeconds(float delay){
   		float start=Time.realtimeSinceStartup;
   		while(Time.realtimeSinceStartup < start+delay){
   			yield return null;
   		}
   		this.PlaceDefence=true;
   	}

   	/// <summary>
   	/// Also uses real time, so the placement hint hides after two seconds even while the game is
   	/// paused.
   	/// </summary>
   	public IEnumerator HideDefenceMassage(float delay){
   		float start=Time.realtimeSinceStartup;
   		while(Time.realtimeSinceStartup < start+delay){
   			yield return null;
   		}
   		this.PutDefenceScreen.SetActive(false);
   	}


	IEnumerator WaitForGameStart(){
		yield return new WaitForSeconds(0.5f);
		PlayerData.game=PlayerData.GameState.GameStart;
	}

   	public void SetController(){
   		if(Global.Instance.PlayerController==Global.Controller.SingleJoyStickFire){
				this.DoubleJoyStick.SetActive(false);
   		}
   		else{
				this.DoubleJoyStick.SetActive(true);
   		}
   	}
	
	/// <summary>
	/// The destroyed count is the count from load minus the current TotalEnemy; with 6 at load and
	/// TotalEnemy at 4, the label shows "02".
	/// </summary>
	public void UpdateNumberOfEnemy(){
		TotalDestroyTank=this.TotalNumberOfTank-this.TotalEnemy;
		this.RemainingTank.text=TotalDestroyTank.ToString("00");
	}

	/// <summary>
	/// Stops firing first, sets the switch sprites from the Global settings, restarts the pause
	/// animation from its beginning on any layer, and then freezes scaled time.
	/// </summary>
	public void ClickOnPauseButton(){
		FireBullet.instance.CheckToFireNextbullet=false;
		this.PausePannel.SetActive(true);
		if(Global.Instance.Music){
			this.MusicSwitch.GetComponent<Image>().sprite=SwitchOn;
		}
		else{
			this.MusicSwitch.GetComponent<Image>().sprite=SwitchOff;
		}

		if(Global.Instance.Sound){
			this.SoundSwitch.GetComponent<Image>().sprite=SwitchOn;
		}
		else{
			this.SoundSwitch.GetComponent<Image>().sprite=SwitchOff;
		}

		if(Global.Instance.PlayerController==Global.Controller.SingleJoyStickFire){
			this.SingleStickControllerCheck.SetActive(true);
		}
		else{
			this.DoubleStickControllerCheck.SetActive(true);
		}

		PausePannel.GetComponent<Animator>().Play("PauseScreenAnimation",-1,0);
		Time.timeScale=0;
	}
	/// <summary>
	/// Works only while PlaceDefence is set, and ignores multi-touch. A press shorter than 0.25
	/// seconds counts as a tap; the first raycast hit must be tagged Ground or have a name starting
	/// with "CanonTower".
	/// </summary>
	public void Update(){
		if(PlaceDefence){
			if(Input.touchCount>1){
				return;
			}
			if(Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.IPhonePlayer){
				if(Input.touchCount>0){
					Touch touch=Input.GetTouch(0);
					if(touch.phase==TouchPhase.Began){
						DefencePutTime=Time.time;
					}else if(touch.phase==TouchPhase.Ended){
						DefencePutTime=Time.time-DefencePutTime;
						if(DefencePutTime<0.25f){
							Ray ray=Camera.main.ScreenPointToRay((Vector3)Input.GetTouch(0).position);
   							RaycastHit[] hits=Physics.RaycastAll(ray);
   							if(hits.Length>0 && (hits[0].collider.gameObject.CompareTag("Ground") || hits[0].collider.gameObject.name.StartsWith("CanonTower"))){
   								Global.Instance.Defence=false;
   								GameObject obj=null;
   								// Uses up the first equipped defence: its purchased and equipped
   								// flags are cleared and saved before the prefab is spawned.
   								for(int i=0;i<5;i++){
   									if(Global.Instance.DefenceItemEquipped[i]){
										obj=this.AllDefence[i];
   										Global.Instance.DefenceItemPurchesed[i]=false;
   										Global.Instance.SetDefencePurchaseItem(i);
   										Global.Instance.DefenceItemEquipped[i]=false;
   										Global.Instance.SetDefenceEquippedItem(i);

   										break;
   									}
   								}
   								GameObject Def=Instantiate(obj) as GameObject;
   								// The defence goes at the hit's x and z, with y fixed at 0.
   								Def.transform.position=new Vector3(hits[0].point.x,0,hits[0].point.z);
   								Def.transform.rotation=Quaternion.identity;

   								StartCoroutine(this.WaitForGameStart());
   								StartCoroutine(this.WaitForSetPlaceDefanceFalse());
								Camera.main.GetComponent<ScrollMap>().enabled=false;
								PlayerData.game=PlayerData.GameState.GameStart;
								this.Boundry.SetActive(true);
   							}
						}
					}
				}
			}else{
				// The mouse gives the same tap-and-place behaviour on non-mobile platforms.
				if(Input.GetMouseButtonDown(0)){
					DefencePutTime=Time.time;
				}else if(Input.GetMouseButtonUp(0)){
					DefencePutTime=Time.time-DefencePutTime;
					if(DefencePutTime<0.25f){
						Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
   						RaycastHit[] hits=Physics.RaycastAll(ray);
   						if(hits.Length>0 && (hits[0].collider.gameObject.CompareTag("Ground") || hits[0].collider.gameObject.name.StartsWith("CanonTower"))){
   							Global.Instance.Defence=false;
   							GameObject obj=null;
   							for(int i=0;i<5;i++){
   								if(Global.Instance.DefenceItemEquipped[i]){
								obj=this.AllDefence[i];
   									Global.Instance.DefenceItemPurchesed[i]=false;
   									Global.Instance.SetDefencePurchaseItem(i);
   									Global.Instance.DefenceItemEquipped[i]=false;
   									Global.Instance.SetDefenceEquippedItem(i);
   									break;
   								}
   							}
   							GameObject Def=Instantiate(obj) as GameObject;
   							Def.transform.position=new Vector3(hits[0].point.x,0,hits[0].point.z);
   							Def.transform.rotation=Quaternion.identity;
							StartCoroutine(this.WaitForSetPlaceDefanceFalse());
							Time.timeScale=1;
							StartCoroutine(this.WaitForGameStart());
							Camera.main.GetComponent<ScrollMap>().enabled=false;
							PlayerData.game=PlayerData.GameState.GameStart;
							this.Boundry.SetActive(true);
   						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Placement stays enabled for another 0.1 scaled seconds after a defence is placed.
	/// </summary>
	IEnumerator WaitForSetPlaceDefanceFalse(){
   		yield return new WaitForSeconds(0.1f);
   		this.PlaceDefence=false;
   	}

	/// <summary>
	/// Flips the music setting and starts or stops the "Global" music source to match.
	/// </summary>
	public void ClickOnMusicSwitch(){
		if(Global.Instance.Music){
			Global.Instance.Music=false;
			this.MusicSwitch.GetComponent<Image>().sprite=SwitchOff;
			GameObject.Find("Global").GetComponent<AudioSource>().Stop();
		}
		else{
			Global.Instance.Music=true;
			this.MusicSwitch.GetComponent<Image>().sprite=SwitchOn;
			GameObject.Find("Global").GetComponent<AudioSource>().Play();
		}

	}

	/// <summary>
	/// Sets the same three sources muted in Start to volume 0 or 1.
	/// </summary>
	public void ClickOnSoundSwitch(){
		if(Global.Instance.Sound){
			Global.Instance.Sound=false;		
			this.SoundSwitch.GetComponent<Image>().sprite=SwitchOff;
			GetComponent<AudioSource>().volume=0;
			NextGamePannel.GetComponent<AudioSource>().volume=0;
			PlayerTank.GetComponent<Tanks.TankControllers.TankMovement>().m_MovementAudio.volume=0;
		}
		else{
			Global.Instance.Sound=true;		
			this.SoundSwitch.GetComponent<Image>().sprite=SwitchOn;
			GetComponent<AudioSource>().volume=1;
			NextGamePannel.GetComponent<AudioSource>().volume=1;
			PlayerTank.GetComponent<Tanks.TankControllers.TankMovement>().m_MovementAudio.volume=1;
		}
	}

	/// <summary>
	/// Index 0 selects the single stick. Any other value selects the double stick, except for the
	/// missile-fire player type, which shows a warning and leaves the settings unchanged.
	/// </summary>
	public void SelectController(int i){
		if(i==0){
			this.SingleStickControllerCheck.SetActive(true);
			this.DoubleStickControllerCheck.SetActive(false);
			Global.Instance.PlayerController=Global.Controller.SingleJoyStickFire;
			this.DoubleJoyStick.SetActive(false);
		}
		else{
			if(Global.Instance.Player_Type==Global.PlayerType.MissileFire){
				this.ShowMassageScreen("You can not set the double joy stick controller in missile fire tank.","Warning");
				return;
			}
			this.SingleStickControllerCheck.SetActive(false);
			this.DoubleStickControllerCheck.SetActive(true);
			Global.Instance.PlayerController=Global.Controller.DoubleJoyStickFire;
			this.DoubleJoyStick.SetActive(true);
		}
	}

	/// <summary>
	/// Resumes time first, so the half-second wait before firing is allowed again can elapse.
	/// </summary>
	public void HidePauseScreen(){
		this.PausePannel.SetActive(false);
		Time.timeScale=1;
		StartCoroutine(this.WaitForFireAllow());
	}

	IEnumerator WaitForFireAllow(){
			yield return new WaitForSeconds(0.5f);
			FireBullet.instance.CheckToFireNextbullet=true;
	}


	public void ShowMassageScreen(string Massage,string Header){
			this.MassageScreen.SetActive(true);
			this.MassageText.text=Massage;
			// The header label is found by hierarchy position, child 2 of the first child, so
			// reordering the message screen's children changes which Text is written.
			this.MassageScreen.transform.GetChild(0).GetChild(2).GetComponent<Text>().text=Header;
	}

	public void HideMassageScreen(){
			this.MassageScreen.SetActive(false);
	}
    #endregion
}
