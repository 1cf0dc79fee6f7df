using UnityEngine;

/// <summary>
/// Thins the TREE-tagged objects once, then keeps active only those within dist of the player,
/// checking a few per frame.
/// </summary>
public class treeopt : MonoBehaviour {
	public GameObject player;
	public float dist;
	public float tupd;
	
	private GameObject[] gos;
	private Vector2[] vs;
	private float t;
	private int batchStart;//просмотренных гос
	void Awake () {
		// Needs an object named "Car_detected".
		player=GameObject.Find("Car_detected");
		gos = GameObject.FindGameObjectsWithTag("TREE");
		Debug.Log(gos.Length);
		for(int i=0; i<gos.Length; i++){
			// The integer range gives 1..9, and 4 or above is 6 of 9, so about a third of the
			// trees survive.
			int rand=Random.Range(1,10);
			if(rand>=4){
				Destroy(gos[i]);
			}
		}
	}
	// Use this for initialization
	void Start () {
		gos = GameObject.FindGameObjectsWithTag("TREE");
		for(int i=0; i<gos.Length; i++){
			if(Vector3.Distance(gos[i].transform.position,player.transform.position)<dist){
				gos[i].SetActive(true);
			} else{
				gos[i].SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// With more than 1000 entries the destroyed trees are dropped from the list; trees switched off
		// for distance stay in it.
		if(gos.Length>1000){
			gos = System.Array.FindAll(gos, g => g != null);
			Debug.Log(gos.Length);
		}
		// Checks 11 entries per frame while batchStart advances by 10, so neighbouring batches share one
		// entry.
		for(int i=0;i<=10;i++){
			if(batchStart+i>=gos.Length){
					// Past the end, i jumps out of the loop and the scan restarts at 0 once the
					// step below adds 10.
					i=1000;
					batchStart=-10;
			} else
			if(gos[batchStart+i]!=null){
				if(Vector3.Distance(gos[batchStart+i].transform.position,player.transform.position)<dist){
					gos[batchStart+i].SetActive(true);
				} else {
					gos[batchStart+i].SetActive(false);
				}
			}
		}
		batchStart+=10;
		if(batchStart>=gos.Length){
			batchStart=0;
		}
	}
}
