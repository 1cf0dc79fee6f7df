/*
 * A serializable pairing of a level prefab with its skybox material.
 */
using System;
using UnityEngine;

[Serializable]
public struct LocationData
{
	public GameObject levelPrefab;

	public Material skybox;
}
