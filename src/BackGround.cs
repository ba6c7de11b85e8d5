using UnityEngine;

public class BackGround : MonoBehaviour {

	public Renderer rend;
	public Color[] Colors;

	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes its upper bound.
		int randomColor = Random.Range (0, Colors.Length - 1);
		if (Application.loadedLevel == 0)  //If in main Menu
		{
			if (Random.Range(0, 100) > 50) //50 percent Chance
			{
				// Colors needs at least 14 entries, or indexing 13 below throws.
				randomColor = 13; //its Sky
			}
		}

		rend.material.color = Colors [randomColor];
		Camera.main.backgroundColor = Colors [randomColor];
	}

}
