/*
 * Sends out music notes at a set interval while enabled, reusing its child MusicNote objects
 * through a queue. Each note returns itself through PushPool when its flight ends. Disabling stops
 * the emitter and sends every note still in flight back to the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Trumpet : MonoBehaviour {

	List<MusicNote> activeNote = new List<MusicNote>();
	
	public Transform noteSet;
	
	Queue<MusicNote> notePool;
	public float playTerm;
	
	bool isActive = false;

	/// <summary>
	/// Every child note gets the return callback and starts pooled and hidden.
	/// </summary>
	void Start () {
		notePool = new Queue<MusicNote>(5);
		
		for(int i = 0; i < noteSet.childCount; i++){
			
			MusicNote note = noteSet.GetChild(i).GetComponent<MusicNote>();
			note.SetOnFinishPlay(PushPool);
			
			PushPool(note);
		}
	}

	public void On(){
		gameObject.SetActive(true);
	}
	
	void OnEnable(){
		PlayMusic();
	}
	
	void PlayMusic(){
		isActive = true;
		StartCoroutine("MusicNoteMaker");
	}
	
	void OnDisable(){
		isActive = false;
		StopCoroutine("MusicNoteMaker");
		
		foreach(MusicNote note in activeNote){
			InactiveNote(note);
		}
		
		activeNote.Clear();
	}
	
	/// <summary>
	/// Waits 0.5 s, then plays one note every playTerm seconds.
	/// </summary>
	IEnumerator MusicNoteMaker(){
		
		yield return new WaitForSeconds(0.5f);
		
		while(isActive){
			PopNote().Play();
			yield return new WaitForSeconds(playTerm);
		}
	}
	
	public void PushPool(MusicNote note){
		notePool.Enqueue(note);
		// Drops the finished note from the in-flight list.
		activeNote.RemoveAll(
			delegate(MusicNote musicNote){
				return musicNote == note;
			}
		);
		note.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Leaves activeNote alone because OnDisable calls it while looping over that list, then clears
	/// the list afterwards.
	/// </summary>
	void InactiveNote(MusicNote note){
		notePool.Enqueue(note);
		note.gameObject.SetActive(false);
	}
	
	MusicNote PopNote(){
		
		MusicNote note = notePool.Dequeue();

		activeNote.Add(note);
		
		return note;
	}
}
