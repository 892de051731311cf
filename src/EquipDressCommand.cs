/*
 * MonoBehaviour whose Start and Update hooks are both empty, so attaching it changes nothing per
 * frame.
 */
using UnityEngine;

public class EquipDressCommand : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
