using UnityEngine;

public class LevelCube : MonoBehaviour {
    public int Level;
    public string Name;
    public Transform OneStar;
    public Transform TwoStars;
	public Transform ThreeStars;
	public Mesh BlueMesh;

	
	// Use this for initialization
	void Start () {
		MakeLook ();
        // MakeLook may have deactivated this cube, and a locked cube gets no collider.
        if (gameObject.activeSelf)  //If its totally invisible forget it!
        {
            gameObject.AddComponent<BoxCollider>();
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

	void MakeLook()
	{
		// Level is 1-based. A cube stays hidden until the previous level has at least one star.
		if (Level != 1 && Util.Saver.StarsGot [Level - 2] == 0f) {  //if its not the first level and the level before was uncompleted disable
			gameObject.SetActive (false);
				} else {
						// Stars are cumulative: 2 stars shows OneStar and TwoStars. 3 stars also
						// swaps in BlueMesh.
						if (Util.Saver.StarsGot [Level - 1] >= 1f) {  //if the level was beaten show stars
								OneStar.gameObject.SetActive (true);
						} 
						if (Util.Saver.StarsGot [Level - 1] >= 2f) {
								TwoStars.gameObject.SetActive (true);
						}
						if (Util.Saver.StarsGot [Level - 1] >= 3f) {
								ThreeStars.gameObject.SetActive (true);
								GetComponent<MeshFilter>().mesh = BlueMesh;
						}
				}
	}
}
