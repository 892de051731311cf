/*
 * An empty BaseUIContent subclass; Start and Update do nothing.
 */
using UnityEngine;
using PureMVC.Interfaces;
using DataAccess;

public class AllianceContent : BaseUIContent {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
