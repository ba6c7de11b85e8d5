/*
 * Runs the level-select camera. On start it finds the first level without stars, hides the labels
 * beyond it, and places the camera at that level's cube, which becomes the right drag limit. A
 * press on empty space starts a horizontal drag clamped between MinX and MaxX. A press and release
 * on the same level cube opens the level menu. Settings calls toggle the pause menu, and the HD/LD
 * choice halves or restores the resolution and is stored in PlayerPrefs under reso.
 */
using UnityEngine;
public class MainCamMenu : MonoBehaviour {
	Camera cam;
	public float MinX=2.2f;
	public float MaxX=103;
	public int LevelCount=45;
	private bool dragging;
	RaycastHit hit=new RaycastHit();
	Transform myTransform;
	public int Level;
	public Transform CurrentLevelCube;
	public Transform LastLevelCube;
	public TextMesh[] TextMeshes;
	public Transform LevelTexts;
	public CharMenu charMenu;
	private LevelMenu levelMenu;
	private GUIOnOff guiOnOff;
	private bool HD=true;
	public UnityEngine.UI.Text HDText;
	private ButtonSize buttonsSize;
	private Vector3 TargetPosition;
	private string levelcb="LevelCube";
	private LevelCube levelCube;
	private Vector3 OldPos;
	private int levelClicked;
	private bool noclick;
	private bool SettingsOn;
	private bool firsttime=true;
	private Animator PauseMenuAnim;
	void Start(){
		cam = GetComponent<Camera>();
		// set HD/LD resolution -> load from saves
		if(!PlayerPrefs.HasKey("reso")){
			PlayerPrefs.SetInt("reso",1);
		}
		Level=GetCurrentLevel();
		// how many levels do we have vs. which level is the highest Current
		buttonsSize=GameObject.Find("SliderButtons").GetComponent<ButtonSize>();
		TextMeshes=LevelTexts.GetComponentsInChildren<TextMesh>();
		// Label i belongs to level i+1, so with Level 3 every label from index 3 up is hidden,
		// leaving levels 1 to 3 shown.
		for(int i =Level;i<LevelCount;i++){
			TextMeshes[i].gameObject.SetActive(false);
			// hide more levels than we have gotten
		}
		CurrentLevelCube=GameObject.Find("LevelCube"+Level.ToString()).transform;
		// Cubes are found by name, so the scene needs LevelCube objects for Level and Level-1,
		// which is LevelCube0 when Level is 1.
		LastLevelCube=GameObject.Find("LevelCube"+(Level-1).ToString()).transform;

		// snap to the Position of the current Level
		MaxX=CurrentLevelCube.transform.position.x;
		myTransform=transform;
		TargetPosition=new Vector3(MaxX,myTransform.position.y,myTransform.position.z);
		myTransform.position=TargetPosition;
		charMenu.enabled=true;
		HDText=GameObject.Find("TextHD").GetComponent<UnityEngine.UI.Text>();
		guiOnOff=GetComponent<GUIOnOff>();
		PauseMenuAnim=GameObject.Find("PauseMenu").GetComponent<Animator>();
		levelMenu=GameObject.Find("LevelMenu").GetComponent<LevelMenu>();

		// Music
		Util.SoundManager.PlaySound(SoundManager.Sounds.Music1);
		// A stored 0 means LD, at half the saved resolution on each axis. Any other value only
		// labels HD and leaves the resolution unchanged here.
		if (PlayerPrefs.GetInt("reso")==0) {
			Screen.SetResolution(Util.Saver.ResoX/2,Util.Saver.ResoY/2,true);
			HDText.text="LD";
			HD=false;
		}
		else{
			HDText.text="HD";
			HD=true;
		}
	}
	void Update () {
		Drag();
		MouseClick();
	}
	void Drag(){
		// No drag happens while only level 1 is open.
		if(dragging && Level>1){
			float dif=Input.mousePosition.x-OldPos.x;
			OldPos=Input.mousePosition;
			// The camera moves against the pointer at 1/20 of the pixel change, so dragging 100
			// pixels right moves it 5 units left. Its x is then clamped to MinX..MaxX.
			myTransform.Translate(-Vector3.right*dif/20);
			if(myTransform.position.x>MaxX){
				Vector3 p=myTransform.position;
				p.x=MaxX;
				myTransform.position=p;
				return;
			}
			if(myTransform.position.x<MinX){
				Vector3 p=myTransform.position;
				p.x=MinX;
				myTransform.position=p;
				return;
			}
		}
	}
	void MouseClick(){
		if(levelMenu.On || SettingsOn)
			return;
		if (Input.GetMouseButtonDown(0)) {
			levelClicked=0;
			Ray ray=cam.ScreenPointToRay(Input.mousePosition);
			// A press on a level cube records its level. A hit on any other tag is ignored. Only a
			// press that hits nothing starts a drag.
			if(Physics.Raycast(ray,out hit)){
				if(hit.collider.tag!=levelcb)
					return;
				levelCube=hit.collider.GetComponent<LevelCube>();
				int lvl=levelCube.Level;
				levelClicked=lvl;
			}
			else{
				OldPos=Input.mousePosition;
				dragging=true;
			}
		}
		if (Input.GetMouseButtonUp(0)) {
			noclick=false;
			dragging=false;
			Ray ray=cam.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit)){
				if(hit.collider.tag!=levelcb)
					return;
				levelCube=hit.collider.GetComponent<LevelCube>();
				// The menu opens only when press and release hit cubes with the same Level;
				// levelClicked is reset on every press.
				if(levelCube.Level==levelClicked)
					levelMenu.Appear(levelCube.Level,levelCube.Name);
			}
		}
	}
	/// <summary>
	/// Returns the 1-based number of the first level with zero stars, or LevelCount if every level
	/// has stars. For example, stars 3, 1, 0 give 3.
	/// </summary>
	int GetCurrentLevel(){
		for(int i=0;i<LevelCount;i++){
			if(Util.Saver.StarsGot[i]==0)
				return i+1;
		}
		return LevelCount;
	}
	public void SettingsButton(){
		if(!SettingsOn){
			Util.SoundManager.PlaySound(SoundManager.Sounds.MenuClick);
			PauseMenuAnim.Play("PauseMenuOn",0,0);
			if(firsttime){
				buttonsSize.ValueChange();
				guiOnOff.Init();
				firsttime=false;
			}
			else{
				buttonsSize.ValueChange();
				guiOnOff.Init();
			}
			SettingsOn=true;
			// MouseClick ignores input while SettingsOn. Without this reset, a drag in progress
			// would never see its release and would keep moving the camera.
			dragging=false;
		}
		else{
			Util.SoundManager.PlaySound(SoundManager.Sounds.MenuClick);
			PauseMenuAnim.Play("PauseMenuOff",0,0);
			guiOnOff.StartLerpToOffPos();
			SettingsOn=false;
		}
	}
	public void ResoChange(){
		Util.SoundManager.PlaySound(SoundManager.Sounds.MenuClick);
		// Switches between the full saved resolution and half of it, keeping the label, the reso
		// flag and HD in step.
		if(!HD){
			Screen.SetResolution(Util.Saver.ResoX,Util.Saver.ResoY,true);
			HDText.text="HD";
			PlayerPrefs.SetInt("reso",1);
			HD=true;
			return;
		}
		else{
			Screen.SetResolution(Util.Saver.ResoX/2,Util.Saver.ResoY/2,true);
			HDText.text="LD";
			PlayerPrefs.SetInt("reso",0);
			HD=false;
			return;
		}
	}
	public void SaveAndCloseSettings(){
		Util.SoundManager.PlaySound(SoundManager.Sounds.MenuClick);
		Util.Saver.Save();
		PauseMenuAnim.Play("PauseMenuOff",0,0);
		guiOnOff.StartLerpToOffPos();
		SettingsOn=false;
	}
}
