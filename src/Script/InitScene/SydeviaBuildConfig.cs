/*
 * Serializable build settings with a debug flag, a target device model defaulting to Pico, and
 * manifest and app-type strings.
 */
using ZENNETO.StanderMobile.Utilites;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class SydeviaBuildConfig
{
	public bool DebugOpen = false;
	public EquipmentModel device_model = EquipmentModel.Pico;
	public string AndroidManifest = "";
	public string AppType = "";
}
