/*
 * Moves a note from startPostiion to endPosition at constant speed over playTime seconds, with a
 * vertical sine wobble added on top. When the motion ends it snaps to the end point and hands
 * itself to the registered callback, which returns it to its pool.
 */
using UnityEngine;
using System.Collections;

public class MusicNote : MonoBehaviour {
	public delegate void OnFinishPlay(MusicNote note);
	OnFinishPlay onFinishPlay;
	
	public Vector3 startPostiion = Vector3.zero;
	public Vector3 endPosition = new Vector3(176f, 0f, 0f);
	
	Vector3 upVec = Vector3.up * 20;
	
	public float playTime = 5f;


	public void Play(){
		transform.localPosition = startPostiion;
		gameObject.SetActive(true);
		StartCoroutine("MoveAnimation");
	}
	
	IEnumerator MoveAnimation(){
		// Constant velocity per second; with the defaults this is (176,0,0)/5 = 35.2 units per
		// second along x.
		Vector3 moveVec = (endPosition - startPostiion)/playTime;
		
		// sin(time*3π) repeats every 2/3 s, so a 5 s flight makes 7.5 wobbles with a 20 unit
		// amplitude.
		float multiply = Mathf.PI*3;
		
		float time = 0;
		
		float dir = Random.Range(0, 2) == 0 ? 1 : -1;
		upVec *= dir;
		
		// The loop ends early if the note is deactivated mid-flight.
		while(gameObject.activeSelf && time <= playTime){
			yield return new WaitForEndOfFrame();
			time += Time.deltaTime;
			
			Vector3 realMoveVec = time * moveVec;
			Vector3 realUpVec = upVec * Mathf.Sin(time * multiply);
			
			transform.localPosition = startPostiion + realMoveVec + realUpVec;
		}
		
		transform.localPosition = endPosition;
		
		// SetOnFinishPlay must be called before the animation ends, because the delegate is
		// invoked without a null check.
		onFinishPlay(this);
	}
	
	public void SetOnFinishPlay(OnFinishPlay onFinish){
		this.onFinishPlay = onFinish;
	}
}
