/*
 * Steps a tutorial through a shared counter advanced by animation callbacks. DragComplete shows
 * the panel on its first call and replays the hand drag three times. On the fourth call it resets
 * the counter and hands off to RotateComplete. RotateComplete changes the prompt on its first and
 * third calls, then hides everything afterwards.
 */
using UnityEngine;

public class TutorialScreen : MonoBehaviour {

	int counter = 0;
	
	public GameObject Hand;
	public GameObject TxtTut;
	public GameObject Btn_TutStart;
	
	void Start () {
		
	}
	
	void Update () {
	
	}
	
	void DragComplete(){
		counter ++;
	
		if(counter == 1){
			iTweenEvent.GetEvent(gameObject, "Show").Play();
		}
		
		if(counter <= 3){
			iTweenEvent.GetEvent(Hand, "Drag").Play();
		} else {
			counter = 0;
			RotateComplete();
		}
	}
	
	void RotateComplete(){
		
		counter ++;
		
		if(counter == 1){
			TxtTut.GetComponent<tk2dTextMesh>().text = "Drag up and down to set aim";
			TxtTut.GetComponent<tk2dTextMesh>().Commit();
			iTweenEvent.GetEvent(Hand, "Rotate").Play();
		}
		
		if(counter == 3){
			TxtTut.GetComponent<tk2dTextMesh>().text = "Release finger to shoot the arrow";
			TxtTut.GetComponent<tk2dTextMesh>().Commit();
			iTweenEvent.GetEvent(Btn_TutStart, "Show").Play();
		}
		
		if(counter > 3){
			iTweenEvent.GetEvent(gameObject, "Hide").Play();
			iTweenEvent.GetEvent(Hand, "Rotate").Stop();
		}
	}
}
