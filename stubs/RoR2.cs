// Stand-in for the game's own assembly (namespaces RoR2, RoR2.Skills and EntityStates): the
// components, definitions and token table a character plug-in fills in, with no gameplay.
using System;
using System.Collections.Generic;
using RoR2.Skills;
using UnityEngine;

namespace RoR2
{
	public class CharacterBody : MonoBehaviour
	{
		[Flags]
		public enum BodyFlags
		{
			ImmuneToExecutes = 1
		}

		public string baseNameToken;
		public string subtitleNameToken;
		public BodyFlags bodyFlags;
		public bool rootMotionInMainState;
		public float mainRootSpeed;
		public float baseMaxHealth;
		public float levelMaxHealth;
		public float baseRegen;
		public float levelRegen;
		public float baseMaxShield;
		public float levelMaxShield;
		public float baseMoveSpeed;
		public float levelMoveSpeed;
		public float baseAcceleration;
		public float baseJumpPower;
		public float levelJumpPower;
		public float baseDamage;
		public float levelDamage;
		public float baseAttackSpeed;
		public float levelAttackSpeed;
		public float baseCrit;
		public float levelCrit;
		public float baseArmor;
		public float levelArmor;
		public int baseJumpCount;
		public float sprintingSpeedMultiplier;
		public bool wasLucky;
		public bool hideCrosshair;
		public HullClassification hullClassification;
		public Texture portraitIcon;
		public bool isChampion;
		public VehicleSeat currentVehicle;
		public uint skinIndex;
		public GameObject preferredPodPrefab;
		public Color bodyColor;
		public Transform aimOriginTransform;
	}

	public enum HullClassification
	{
		Human
	}

	public class VehicleSeat : MonoBehaviour
	{
	}

	public class SurvivorDef : ScriptableObject
	{
		public GameObject bodyPrefab;
		public GameObject displayPrefab;
		public Color primaryColor;
		public float desiredSortPosition;
		public bool hidden;
	}

	public class ModelLocator : MonoBehaviour
	{
		public Transform modelBaseTransform;
	}

	public class SkillLocator : MonoBehaviour
	{
		public GenericSkill primary;
		public GenericSkill secondary;
		public GenericSkill utility;
		public GenericSkill special;
	}

	public class GenericSkill : MonoBehaviour
	{
#pragma warning disable CS0649 // set through R2API.Utils.Reflection.SetFieldValue, as in the game
		private SkillFamily _skillFamily;
#pragma warning restore CS0649

		public SkillFamily skillFamily => _skillFamily;
	}

	public class EntityStateMachine : MonoBehaviour
	{
		public EntityStates.SerializableEntityStateType initialStateType;
	}

	public static class ViewablesCatalog
	{
		public class Node
		{
			public Node(string name, bool isFolder, Node parent)
			{
				this.name = name;
				this.isFolder = isFolder;
				this.parent = parent;
			}

			public string name { get; }

			public bool isFolder { get; }

			public Node parent { get; }
		}
	}

	/// <summary>
	/// The game's token table: what each language token reads as.
	/// </summary>
	public static class Language
	{
		internal static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

		/// <summary>
		/// Returns the token itself when it has no text, as the game shows an unknown token.
		/// </summary>
		public static string GetString(string token)
		{
			return strings.TryGetValue(token, out string text) ? text : token;
		}
	}
}

namespace RoR2.Skills
{
	public class SkillDef : ScriptableObject
	{
		public string skillName;
		public string skillNameToken;
		public string skillDescriptionToken;
		public Sprite icon;
		public string activationStateMachineName;
		public EntityStates.SerializableEntityStateType activationState;
		public EntityStates.InterruptPriority interruptPriority;
		public float baseRechargeInterval;
		public int baseMaxStock;
		public int rechargeStock;
		public int requiredStock;
		public int stockToConsume;
		public bool beginSkillCooldownOnSkillEnd;
		public bool fullRestockOnAssign;
		public bool canceledFromSprinting;
		public bool cancelSprintingOnActivation;
		public bool isCombatSkill;
		public bool mustKeyPress;
	}

	public class SkillFamily : ScriptableObject
	{
		public struct Variant
		{
			public SkillDef skillDef;
			public RoR2.ViewablesCatalog.Node viewableNode;
		}

		public Variant[] variants;
	}
}

namespace EntityStates
{
	/// <summary>
	/// The base of every state a state machine runs.
	/// </summary>
	public class EntityState
	{
	}

	public struct SerializableEntityStateType
	{
		public SerializableEntityStateType(Type stateType)
		{
			this.stateType = stateType;
		}

		public Type stateType { get; }
	}

	public enum InterruptPriority
	{
		Any,
		Skill
	}
}
