/*
 * A MonoBehaviour whose Start and Update callbacks have empty bodies.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class MenuManager : MonoBehaviour {
	private void Start() {
	}

	private void Update() {
	}
}
