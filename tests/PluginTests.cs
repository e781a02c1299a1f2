using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using Caulifla;
using DBZUtils;
using EntityStates;
using R2API;
using RoR2;
using RoR2.Skills;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Starts the plug-in once for the whole run, as the loader does, on a config folder that
	/// holds a saved powerup body file. Awake runs under a culture with a decimal comma, so a
	/// config value read or written in the machine's culture shows up as a wrong number.
	/// </summary>
	static class Game
	{
		static readonly Lazy<string> configFolder = new Lazy<string>(() =>
		{
			string folder = Path.Combine(Path.GetTempPath(), "caulifla-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "Caulifla (SSJ2)Body.cfg"), "[Powerup: Stat Multiplier]\nMultiplier = 2.5\n\n[Hidden Survivor]\nHidden = false\n");
			Paths.ConfigPath = folder;
			CultureInfo culture = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				new GameObject("BepInEx_Manager").AddComponent<MainPlugin>();
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
			return folder;
		});

		public static string ConfigFolder => configFolder.Value;

		public static CharacterBody Body(string name)
		{
			_ = ConfigFolder;
			return ContentAddition.bodyPrefabs.Single(body => body.name == name).GetComponent<CharacterBody>();
		}

		public static SurvivorDef Survivor(string bodyName)
		{
			GameObject body = Body(bodyName).gameObject;
			return ContentAddition.survivorDefs.Single(def => def.bodyPrefab == body);
		}

		/// <summary>
		/// The slot's skill, after checking that the skill and its family are registered.
		/// </summary>
		public static DBZSkillDef Skill(GenericSkill slot)
		{
			Assert.Contains(slot.skillFamily, ContentAddition.skillFamilies);
			SkillDef skill = slot.skillFamily.variants.Single().skillDef;
			Assert.Contains(skill, ContentAddition.skillDefs);
			return Assert.IsAssignableFrom<DBZSkillDef>(skill);
		}
	}

	public class PluginTests
	{
		[Fact]
		public void AwakeLoadsTheEmbeddedBundleAndSoundBank()
		{
			Transform model = Game.Body("CauliflaBody").GetComponent<ModelLocator>().modelBaseTransform.GetChild(0);
			Assert.Same(Assets.MainAssetBundle.LoadAsset<GameObject>("caulifla"), model.gameObject);

			using (Stream resource = typeof(MainPlugin).Assembly.GetManifestResourceStream("Caulifla.Caulifla.bnk"))
			using (MemoryStream bank = new MemoryStream())
			{
				resource.CopyTo(bank);
				Assert.Contains(SoundAPI.SoundBanks, added => added.SequenceEqual(bank.ToArray()));
			}
		}

		[Fact]
		public void AwakeSubscribesTheStatHook()
		{
			_ = Game.ConfigFolder;
			Delegate subscribed = (Delegate)typeof(RecalculateStatsAPI).GetField("GetStatCoefficients", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			Assert.Contains((RecalculateStatsAPI.StatHookEventHandler)Hook.RecalculateStatsAPI_GetStatCoefficients, subscribed.GetInvocationList());
		}

		[Fact]
		public void BaseFighterIsRegistered()
		{
			CharacterBody body = Game.Body("CauliflaBody");
			Assert.Equal(("CAULIFLA_NAME", "Caulifla"), (body.baseNameToken, Language.GetString(body.baseNameToken)));
			Assert.Equal(new[] { 110f, 33f, 1.5f, 0.2f, 12f, 2.4f, 1f, 20f, 7f }, new[] { body.baseMaxHealth, body.levelMaxHealth, body.baseRegen, body.levelRegen, body.baseDamage, body.levelDamage, body.baseCrit, body.baseArmor, body.baseMoveSpeed });
			Assert.Same(DBZUtils.Prefabs.DBZPodPrefab, body.preferredPodPrefab);
			Assert.True(body.GetComponent<KiBehaviour>().hasPowerup);

			SurvivorDef survivor = Game.Survivor("CauliflaBody");
			Assert.Equal(new Color(163f / 255f, 184f / 255f, 25f / 255f), survivor.primaryColor);
			Assert.Equal("CauliflaDisplay", survivor.displayPrefab.name);
			Assert.Equal(15f, survivor.desiredSortPosition);
			Assert.False(survivor.hidden);

			DBZSurvivorDef dbzDef = DBZSurvivorCatalog.GetDBZSurvivorDef("CAULIFLA_NAME");
			Assert.Equal(
				new[] { Sounds.Play_Caulifla_Attack, Sounds.Play_Caulifla_Encounter, Sounds.Play_Caulifla_BossKill, Sounds.Play_Caulifla_HeavyDamage, Sounds.Play_Caulifla_Kill, Sounds.Play_Caulifla_Damage, Sounds.Play_Caulifla_Skill, Sounds.Play_Caulifla_Death, Sounds.Play_Caulifla_Powerup },
				new[] { dbzDef.attackVO, dbzDef.bossEncounterVO, dbzDef.bossKillVO, dbzDef.heavyHitVO, dbzDef.killVO, dbzDef.lightHitVO, dbzDef.skillVO, dbzDef.deathVO, dbzDef.powerupVO });
			Assert.Equal(DBZSurvivorDef.VFXColor.red, dbzDef.vfxColor);
			Assert.All(dbzDef.powerupBodyList, name => Game.Body(name));
			Assert.Equal(2, dbzDef.powerupBodyList.Count);

			SkillLocator skills = body.GetComponent<SkillLocator>();
			Assert.Equal(
				new[] { ("CAULIFLA_M1", typeof(DBZMeleeSkillState)), ("DBZ_CRUSHCANNON_SKILL_NAME", typeof(ChargeProjectileChargeStateRed)), ("DBZ_KICHARGE_NAME", typeof(BaseKiState)), ("DBZ_RAYBLAST_SKILL_NAME", typeof(RayBlastState)) },
				new[] { skills.primary, skills.secondary, skills.utility, skills.special }.Select(Game.Skill).Select(skill => (skill.skillNameToken, skill.activationState.stateType)));
			Assert.True(Game.Skill(skills.utility).isKiCharge);
			Assert.Equal("Rampage", Language.GetString("CAULIFLA_M1"));

			Transform model = body.GetComponent<ModelLocator>().modelBaseTransform.GetChild(0);
			Assert.Equal(new Vector3(0f, 0.4f, 0f), model.localPosition);
			Transform punch = Enumerable.Range(0, model.childCount).Select(model.GetChild).Single(child => child.name == "Punch");
			Assert.Equal((new Vector3(3f, 3f, 3.3f), new Vector3(0f, 0.7f, 1f)), (punch.localScale, punch.localPosition));
		}

		[Fact]
		public void PowerupFormScalesTheBaseStats()
		{
			CharacterBody body = Game.Body("Caulifla (SSJ2)Body");
			Assert.Equal("Caulifla (SSJ2)", Language.GetString(body.baseNameToken));
			Assert.Equal(new[] { 275f, 82.5f, 3.75f, 0.5f, 30f, 6f, 2.5f, 50f, 7f }, new[] { body.baseMaxHealth, body.levelMaxHealth, body.baseRegen, body.levelRegen, body.baseDamage, body.levelDamage, body.baseCrit, body.baseArmor, body.baseMoveSpeed }, new FloatComparer());
			KiBehaviour ki = body.GetComponent<KiBehaviour>();
			Assert.False(ki.hasPowerup);
			Assert.Equal(new[] { 2.5f, 0.05f }, new[] { ki.maxKiValue, ki.passiveRegenValue }, new FloatComparer());
			Assert.Equal(typeof(BasePowerupSpawnState), body.GetComponent<EntityStateMachine>().initialStateType.stateType);
			Assert.NotNull(body.GetComponent<DBZAimIndicator>());
			Assert.Same(Assets.MainAssetBundle.LoadAsset<Sprite>("portraitSSJ2").texture, body.portraitIcon);
			Assert.Equal(15.1, Game.Survivor("Caulifla (SSJ2)Body").desiredSortPosition, 4);
			Assert.Equal(DBZSurvivorDef.VFXColor.white, DBZSurvivorCatalog.GetDBZSurvivorDef("CAULIFLA2_NAME").vfxColor);

			SkillLocator skills = body.GetComponent<SkillLocator>();
			Assert.Equal(typeof(DBZMeleeSkillState), Game.Skill(skills.primary).activationState.stateType);
			DBZSkillDef secondary = Game.Skill(skills.secondary);
			Assert.Equal((typeof(DoubleCrushCast), "Weapon", 0.2f), (secondary.activationState.stateType, secondary.activationStateMachineName, secondary.kiCost));
			Assert.Equal(typeof(BaseKiState), Game.Skill(skills.utility).activationState.stateType);
			DBZSkillDef special = Game.Skill(skills.special);
			Assert.Equal((typeof(CrushStream), 0.55f), (special.activationState.stateType, special.kiCost));
		}

		[Fact]
		public void SavedConfigValuesAreUsedAndMissingKeysWritten()
		{
			Assert.False(Game.Survivor("Caulifla (SSJ2)Body").hidden);
			Assert.Equal(275f, Game.Body("Caulifla (SSJ2)Body").baseMaxHealth);

			string powerupFile = Path.Combine(Game.ConfigFolder, "Caulifla (SSJ2)Body.cfg");
			Assert.Equal(powerupFile, DBZSurvivorCatalog.GetDBZSurvivorDef("CAULIFLA2_NAME").config.ConfigFilePath);
			string powerup = File.ReadAllText(powerupFile);
			Assert.Contains("Multiplier = 2.5", powerup);
			Assert.Contains("Hidden = false", powerup);
			Assert.Contains("[Powerup: Ki Spent]\nCoefficient = 0.0025", powerup.Replace("\r\n", "\n"));

			string baseFile = File.ReadAllText(Path.Combine(Game.ConfigFolder, "CauliflaBody.cfg")).Replace("\r\n", "\n");
			Assert.Contains("[Powerup: Required Kills For Bonus Gain]\nKills = 100", baseFile);
			Assert.Contains("Coefficient = 5E-07", baseFile);
			Assert.Equal(0.0000005f, DBZSurvivorCatalog.GetDBZSurvivorDef("CAULIFLA_NAME").memory.baseDamageDealtCoefficient);
		}

		[Fact]
		public void PopulateAssetsAgainKeepsTheBundleAndAddsTheBankAgain()
		{
			_ = Game.ConfigFolder;
			AssetBundle bundle = Assets.MainAssetBundle;
			int banks = SoundAPI.SoundBanks.Count;
			Assets.PopulateAssets();
			Assert.Same(bundle, Assets.MainAssetBundle);
			Assert.Equal(banks + 1, SoundAPI.SoundBanks.Count);
		}

		class FloatComparer : System.Collections.Generic.IEqualityComparer<float>
		{
			public bool Equals(float x, float y) => Math.Abs(x - y) < 1e-5f;

			public int GetHashCode(float value) => 0;
		}
	}
}
