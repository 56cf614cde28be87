using UnityEngine;

public class PlaceAnimation : MonoBehaviour {

	public string[] placeAnimationName;
	public string[] digAnimationName;
	public string idleAnimationName;
	public Digger digger;	
	string digAnimation = "";
	
	void Start(){
		// Layer -1 puts idle below the place and dig clips, so those take over when they
		// cross-fade in.
		animation[idleAnimationName].layer = -1;
	}

	public void AssignDigger(GameObject obj){
		digger = obj.GetComponent<Digger>();
	}


	void PlaceAnim () {
		animation.CrossFade(placeAnimationName[Random.Range(0,placeAnimationName.Length)],0.1f);
	}

	/// <summary>
	/// Picks a random dig clip only when the last one is no longer playing; the 0.01 threshold
	/// stops tiny dig progress from triggering the dig animation.
	/// </summary>
	void Update(){
		if(digger != null && digger.percentage > 0.01f){
			if(!animation.IsPlaying(digAnimation))
				digAnimation = digAnimationName[Random.Range(0,digAnimationName.Length)];
			animation.CrossFade(digAnimation,0.1f);
		}
		else{
			animation.CrossFade(idleAnimationName,0.3f);
		}
	}
}
