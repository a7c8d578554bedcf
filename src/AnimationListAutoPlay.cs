using UnityEngine;

public class AnimationListAutoPlay : MonoBehaviour {

	private Animation an;
	public AnimationClip [] animations;
	private int index;

	// Use this for initialization
	void Start () {
		index = 0;
		an = GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {

		// Starts the next clip only once the current one has finished, so the clips play once each
		// in array order and then stop.
		if(!an.isPlaying && index < animations.Length ){
			an.clip = animations[index];
			an.Play();
			index++;
		}

		
	}


}
