/*
 * Pools one prefab: Start creates HowMany inactive instances of the prefab at PathToPrefab in
 * Resources. Give activates and returns the first inactive instance, or null when all are active.
 * Deactivating an object hands it back to the pool.
 */
using UnityEngine;

public class GameObjectPool : MonoBehaviour {

    public Transform[] Objects;

    public string PathToPrefab;

    public int HowMany;

    private Transform myTransform;
    // Use this for initialization
    void Start () {
        // Any Inspector contents of Objects are replaced here. Give relies on this array having
        // HowMany entries.
        Objects = new Transform[HowMany];
        GameObject go = (GameObject) Resources.Load(PathToPrefab);
          for (int i = 0; i < HowMany; i++)
        {
            Objects[i] = ((GameObject)Instantiate(go, Vector3.zero, Quaternion.identity)).transform;
            Objects[i].gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public GameObject Give()
    {
        for (int i = 0; i < HowMany; i++)
        {
            // Entries that have been destroyed compare equal to null and are skipped.
            if (Objects[i] != null && !Objects[i].gameObject.activeSelf)
            {
                Objects[i].gameObject.SetActive(true);
                return Objects[i].gameObject;
            }
        }
        return null;
    }
}
