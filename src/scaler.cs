using UnityEngine;

/// <summary>
/// Pulses the object's scale on a 10-second cycle that counts only unpaused time: 0.8 times the
/// start scale for the first 5 seconds, then 1.2 times.
/// </summary>
public class scaler : MonoBehaviour {
	private float _t;
	public Control cc;
	private bool small;
	private Vector3 start;
	// Use this for initialization
	void Start () {
		cc=FindObjectOfType<Control>();
		start=gameObject.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		// Does nothing while timeScale is zero, so the current size and timer freeze.
		if(Time.timeScale!=0){
			_t+=Time.deltaTime;
			// At exactly 5 seconds neither branch runs, so small keeps its previous value.
			if(_t<5){
				small=true;
			} else if(_t>5){
				small=false;
				gameObject.transform.localScale-=gameObject.transform.localScale*0.008f;
			}
			
			if(small){
				gameObject.transform.localScale=start*0.8f;
			} else {
				gameObject.transform.localScale=start*1.2f;
			}
			// The timer resets after 10 seconds, which restarts the cycle with the small scale.
			if(_t>10){
				_t=0;
			}
		}
	}
}
