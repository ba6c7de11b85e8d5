/*
 * Shows completion as a whole percent: stars over the first LevelCount levels divided by three per
 * level, so 27 of 135 shows 20%.
 */
using UnityEngine;
public class ProzentText : MonoBehaviour {
	public MainCamMenu Menu;
	void Start () {
		GetComponent<UnityEngine.UI.Text>().text=((int)CountProzent()).ToString()+"%";
	}
	private float CountProzent(){
		float LevelCount=Menu.LevelCount;
		float stars=0;
		float[] gotStars=Util.Saver.StarsGot;
		for(int i=0;i<LevelCount;i++){
			stars+=gotStars[i];
		}
		float maxStars=LevelCount*3;
		return (stars/maxStars)*100;
	}
}
