using System.IO;
using UnityEngine;

/// <summary>
/// Screenshots: a part of the screen into a texture, and a texture into a PNG file.
/// </summary>
public static class CCShot
{
	/// <summary>
	/// The pixels of the rect of the screen, or of what the camera renders there when one is given.
	/// </summary>
	public static Texture2D GetScreenShotWithRect(Rect rect, Camera camera, TextureFormat format)
	{
		RenderTexture rt = null;
		if (camera != null)
		{
			rt = new RenderTexture(Screen.width, Screen.height, 24);
			camera.targetTexture = rt;
			camera.Render();
			RenderTexture.active = rt;
		}
		Texture2D texture = new Texture2D((int)rect.width, (int)rect.height, format, false);
		texture.ReadPixels(rect, 0, 0);
		texture.Apply();
		if (camera != null)
		{
			camera.targetTexture = null;
			RenderTexture.active = null;
			rt.Release();
		}
		return texture;
	}

	/// <summary>
	/// Saves the texture as fileName.png in the app's data folder and gives its path.
	/// </summary>
	public static string SaveTexture(string fileName, Texture2D texture)
	{
		string path = string.Format("{0}/{1}.png", Application.persistentDataPath, fileName);
		File.WriteAllBytes(path, texture.EncodeToPNG());
		return path;
	}
}
