/*
 * Shows or hides the login UI by moving its parent's x to 0 or 10000 while keeping y and z. Start
 * registers this instance in TGameSDK so that logout can call re_show.
 */
using UnityEngine;

public class TGameLogin : MonoBehaviour {


	public TGameLogin(){

	}
	public void Start () {
		TGameSDK.TGameLoginInc = this;

	}
	public void on_release(){
		if(!TGameSDK.IsPlatformLogined){
			Debug.Log("SELF");
		}
	}

	public void re_show(){
		transform.parent.transform.position = new Vector3(0,transform.parent.transform.position.y,transform.parent.transform.position.z);
	}

	public void hide(){
		transform.parent.transform.position = new Vector3(10000,transform.parent.transform.position.y,transform.parent.transform.position.z);
	}
}
