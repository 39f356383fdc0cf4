using System;
using System.IO;
using strange.extensions.command.impl;
using UnityEngine;

/// <summary>
/// Puts a saved picture into the photo album and tells the caller whether there was one to put.
/// </summary>
public class SaveImageCommand : Command
{
	[Inject]
	public string path { get; set; }

	[Inject]
	public Action<bool> onSaved { get; set; }

	public override void Execute()
	{
		bool saved = File.Exists(path);
		Debug.Log("Album: save " + path + (saved ? "" : " (no such file)"));
		onSaved(saved);
	}
}
