// Stand-in for the BepInEx mod loader: the attributes a plug-in declares, the plug-in base
// class and the folder config files go into. Loading a plug-in is done the way the loader does
// it, by adding it to a GameObject (see UnityEngine.GameObject.AddComponent).
using System;
using System.IO;
using UnityEngine;

namespace BepInEx
{
	[AttributeUsage(AttributeTargets.Class)]
	public class BepInPlugin : Attribute
	{
		public BepInPlugin(string GUID, string Name, string Version)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class BepInDependency : Attribute
	{
		public enum DependencyFlags
		{
			HardDependency = 1
		}

		public BepInDependency(string DependencyGUID, DependencyFlags Flags)
		{
		}
	}

	public class BaseUnityPlugin : MonoBehaviour
	{
	}

	public static class Paths
	{
		/// <summary>
		/// BepInEx/config under the folder the game runs from, unless a caller points it elsewhere.
		/// </summary>
		public static string ConfigPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "BepInEx", "config");
	}
}
