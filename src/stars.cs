using UnityEngine;

/// <summary>
/// Shows the first cc.status stars and hides the rest, so status 2 with three stars shows stars 0
/// and 1.
/// </summary>
public class stars : MonoBehaviour {
	public Control cc;
	public GameObject[] star;
	// Use this for initialization
	void Start () {
		cc=FindObjectOfType<Control>();
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed every 30 frames rather than every frame.
		if(Time.frameCount%30==1){
			for(int i=0;i<star.Length;i++){
				if(i<cc.status){
					star[i].SetActive(true);
				} else {
					star[i].SetActive(false);
				}
			}
		}
	}
}
