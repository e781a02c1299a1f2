// Working replacement for DBZUtils, the plug-in's shared dependency, written from this
// project's calls: it builds a survivor body from a model, gives each body its config file,
// keeps the DBZ survivor defs by name token, and declares the ki component, skill def, icons
// and entity states the skills name. The states' combat and the icons' art are not rebuilt.
using System.Collections.Generic;
using System.IO;
using BepInEx;
using BepInEx.Configuration;
using EntityStates;
using R2API;
using RoR2;
using RoR2.Skills;
using UnityEngine;

namespace DBZUtils
{
	public static class DBZSurvivors
	{
		public class TransformMemory
		{
			public Vector3 position;
		}

		/// <summary>
		/// Where each model stands in the character select scene.
		/// </summary>
		public static readonly Dictionary<GameObject, TransformMemory> survivorSceneProps = new Dictionary<GameObject, TransformMemory>();

		/// <summary>
		/// Builds the body named name + "Body" around the model, fills def with a survivor def
		/// that spawns it, and adds both to the game's content.
		/// </summary>
		public static CharacterBody SetupNewDBZSurvivor(GameObject model, string name, ref SurvivorDef def)
		{
			GameObject bodyPrefab = new GameObject(name + "Body");
			CharacterBody body = bodyPrefab.AddComponent<CharacterBody>();
			bodyPrefab.AddComponent<KiBehaviour>();
			Transform modelBase = new GameObject("ModelBase").transform;
			modelBase.parent = bodyPrefab.transform;
			model.transform.parent = modelBase;
			bodyPrefab.AddComponent<ModelLocator>().modelBaseTransform = modelBase;
			bodyPrefab.AddComponent<SkillLocator>();
			bodyPrefab.AddComponent<EntityStateMachine>();
			body.aimOriginTransform = new GameObject("AimOrigin").transform;
			body.aimOriginTransform.parent = bodyPrefab.transform;

			def = ScriptableObject.CreateInstance<SurvivorDef>();
			def.bodyPrefab = bodyPrefab;
			ContentAddition.AddBody(bodyPrefab);
			ContentAddition.AddSurvivorDef(def);
			return body;
		}
	}

	public static class Utils
	{
		/// <summary>
		/// The body's own config file in the loader's config folder, named after the body.
		/// </summary>
		public static ConfigFile CreateConfig(CharacterBody body)
		{
			return new ConfigFile(Path.Combine(Paths.ConfigPath, body.name + ".cfg"), true);
		}

		/// <summary>
		/// A copy of the model under the given name, for character select.
		/// </summary>
		public static GameObject RemoveDither(GameObject model, string name)
		{
			GameObject display = Object.Instantiate(model);
			display.name = name;
			return display;
		}

		/// <summary>
		/// A hitbox of the given size as a child of parent; the caller places it.
		/// </summary>
		public static GameObject CreateHitbox(string name, Transform parent, Vector3 size)
		{
			GameObject hitbox = new GameObject(name);
			hitbox.transform.parent = parent;
			hitbox.transform.localScale = size;
			return hitbox;
		}
	}

	public class DBZSurvivorDef : ScriptableObject
	{
		public enum VFXColor
		{
			red,
			white
		}

		public class PowerupMemory
		{
			public float spentKiCoefficient;
			public float baseKillCoefficient;
			public float regularKillCoefficient;
			public float eliteKillCoefficient;
			public float bossKillCoefficient;
			public float baseItemCoefficient;
			public float whiteItemCoefficient;
			public float greenItemCoefficient;
			public float bossItemCoefficient;
			public float redItemCoefficient;
			public float lunarItemMaxCoefficient;
			public float moddedTierItemCoefficient;
			public float baseDamageDealtCoefficient;
			public float baseDamageTakenCoefficient;
			public int requiredKillsForBonus;
			public float bonusBasedOnRequiredKills;
		}

		public uint attackVO;
		public uint bossEncounterVO;
		public uint bossKillVO;
		public uint heavyHitVO;
		public uint killVO;
		public uint lightHitVO;
		public uint skillVO;
		public uint deathVO;
		public uint powerupVO;
		public VFXColor vfxColor;
		public ConfigFile config;
		public List<string> powerupBodyList;
		public PowerupMemory memory;
	}

	public static class DBZSurvivorCatalog
	{
		private static readonly Dictionary<string, DBZSurvivorDef> defs = new Dictionary<string, DBZSurvivorDef>();

		/// <summary>
		/// Keys the def by the body's name token; a token already added is refused.
		/// </summary>
		public static void AddDBZSurvivorDef(string nameToken, DBZSurvivorDef def)
		{
			defs.Add(nameToken, def);
		}

		public static DBZSurvivorDef GetDBZSurvivorDef(string nameToken)
		{
			return defs.TryGetValue(nameToken, out DBZSurvivorDef def) ? def : null;
		}
	}

	public class KiBehaviour : MonoBehaviour
	{
		public bool hasPowerup;
		public bool passiveRegen;
		public float maxKiValue = 1f;
		public float passiveRegenValue = 0.02f;
	}

	public class DBZAimIndicator : MonoBehaviour
	{
	}

	public class DBZSkillDef : SkillDef
	{
		public float kiCost;
		public bool isKiCharge;
	}

	/// <summary>
	/// Blank placeholders for the shared pod and skill icons.
	/// </summary>
	public static class Prefabs
	{
		public static readonly GameObject DBZPodPrefab = new GameObject("DBZPod");
		public static readonly Sprite oneHKamehamehaIconRED = new Sprite { name = "oneHKamehamehaIconRED" };
		public static readonly Sprite doubleCrushIcon = new Sprite { name = "doubleCrushIcon" };
		public static readonly Sprite lightgrenadeRED = new Sprite { name = "lightgrenadeRED" };
		public static readonly Sprite rayBlastIcon = new Sprite { name = "rayBlastIcon" };
	}

	public class DBZMeleeSkillState : EntityState
	{
	}

	public class ChargeProjectileChargeStateRed : EntityState
	{
	}

	public class BaseKiState : EntityState
	{
	}

	public class RayBlastState : EntityState
	{
	}

	public class CrushStream : EntityState
	{
	}

	public class DoubleCrushCast : EntityState
	{
	}

	public class BasePowerupSpawnState : EntityState
	{
	}
}
