using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;

namespace Game.Tests
{
	// The helpers that the tests share.
	static class Kit
	{
		public static bool Logged(string text) { return Debug.lines.Any(l => l.Contains(text)); }

		public static string NewDataDir() { return Path.Combine(Path.GetTempPath(), "test-" + Guid.NewGuid().ToString("N")); }

		// The active object at the path: its first part found by name, the rest child by child.
		public static GameObject Get(string path)
		{
			string[] parts = path.Split('/');
			GameObject go = Runner.Find(parts[0]);
			foreach (string part in parts.Skip(1))
			{
				go = go == null ? null : go.transform.Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(c => c.name == part && c.activeInHierarchy);
			}
			return go;
		}

		public static bool Shown(string path) { return Get(path) != null; }
	}
}
