// Does the loader's part: creates the plug-in as BepInEx does, so that the engine runs its
// Awake, then prints what the game reads from what Awake registered.
using System;
using System.Linq;
using Caulifla;
using DBZUtils;
using R2API;
using RoR2;
using RoR2.Skills;
using UnityEngine;
using static System.FormattableString;

new GameObject("BepInEx_Manager").AddComponent<MainPlugin>();

foreach (SurvivorDef survivor in ContentAddition.survivorDefs.OrderBy(def => def.desiredSortPosition))
{
	CharacterBody body = survivor.bodyPrefab.GetComponent<CharacterBody>();
	KiBehaviour ki = body.GetComponent<KiBehaviour>();
	SkillLocator skills = body.GetComponent<SkillLocator>();
	Console.WriteLine(Invariant($"{Language.GetString(body.baseNameToken)} (sort position {survivor.desiredSortPosition}{(survivor.hidden ? ", hidden" : "")})"));
	Console.WriteLine($"  body: {body.name}");
	Console.WriteLine(Invariant($"  health {body.baseMaxHealth} (+{body.levelMaxHealth}), regen {body.baseRegen} (+{body.levelRegen}), damage {body.baseDamage} (+{body.levelDamage}), crit {body.baseCrit} (+{body.levelCrit}), armor {body.baseArmor} (+{body.levelArmor}), move speed {body.baseMoveSpeed} (+{body.levelMoveSpeed}) per level"));
	Console.WriteLine(Invariant($"  ki: max {ki.maxKiValue}, passive regen {ki.passiveRegenValue} ({(ki.passiveRegen ? "on" : "off")}), powerup {(ki.hasPowerup ? "yes" : "no")}"));
	foreach ((string slot, GenericSkill skill) in new[] { ("primary", skills.primary), ("secondary", skills.secondary), ("utility", skills.utility), ("special", skills.special) })
	{
		SkillDef def = skill.skillFamily.variants[0].skillDef;
		Console.WriteLine(Invariant($"  {slot}: {Language.GetString(def.skillNameToken)}, {def.activationState.stateType.Name} on {def.activationStateMachineName}, cooldown {def.baseRechargeInterval} s, ki cost {((DBZSkillDef)def).kiCost}"));
	}
	Console.WriteLine($"  config: {DBZSurvivorCatalog.GetDBZSurvivorDef(body.baseNameToken).config.ConfigFilePath}");
}
