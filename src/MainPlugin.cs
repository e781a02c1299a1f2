/*
 * Registers a BepInEx plugin that builds two playable bodies: a base Caulifla survivor and a
 * stronger "SSJ2" form that shares the same model setup, voice lines and powerup tuning. Awake
 * loads the asset bundle and shared prefabs, adds a fallback name for the primary skill, creates
 * the base survivor, then creates the SSJ2 form with a stat multiplier, and finally installs
 * hooks. Each survivor builder gets a body from DBZSurvivors, overwrites its stats, and binds
 * powerup coefficients from a config into a DBZSurvivorDef stored in DBZSurvivorCatalog under the
 * body's name token. Each builder then adds language strings, a display prefab, four skills and a
 * punch hitbox. Each skill helper builds a DBZSkillDef, attaches a new GenericSkill, wraps the def
 * in a one-variant SkillFamily and registers both with ContentAddition.
 */
#pragma warning disable CS0618 // Type or member is obsolete
using BepInEx;
using System.Collections.Generic;
using BepInEx.Configuration;
using System;
using System.Security;
using System.Security.Permissions;
using UnityEngine;
using System.Runtime.CompilerServices;
using RoR2;
using R2API;
using R2API.Networking;
using R2API.Utils;
using EntityStates;
using RoR2.Skills;
using DBZUtils;

namespace Caulifla
{
    /// <summary>
    /// Both dependencies are hard, so BepInEx loads this plugin only when R2API and DBZUtils are
    /// present, and loads them first.
    /// </summary>
    [BepInDependency("com.bepis.r2api", BepInDependency.DependencyFlags.HardDependency)]
    [BepInDependency("com.Garterio.DBZUtils", BepInDependency.DependencyFlags.HardDependency)]

    [BepInPlugin(MODUID, MODNAME, VERSION)]

    // This attribute is required, and lists metadata for your plugin.

    [NetworkCompatibility(CompatibilityLevel.EveryoneMustHaveMod, VersionStrictness.EveryoneNeedSameModVersion)]

    // This attribute marks your mod as compatible with other clients.

    public class MainPlugin : BaseUnityPlugin
    {
        #region Public plugin info

        /// <summary>
        /// Plugin identity handed to BepInPlugin; changing MODUID makes BepInEx treat this as a
        /// different plugin.
        /// </summary>
        public const string MODUID = "com.GarterioCaulifla";
        public const string MODNAME = "Caulifla";
        public const string VERSION = "1.0.0";
        public const string SURVIVORNAME = "Caulifla";
        /// <summary>
        /// Prefix for every language token of the base body, e.g. CAULIFLA_NAME and
        /// CAULIFLA_SUBTITLE.
        /// </summary>
        public const string SURVIVORNAMEKEY = "CAULIFLA";
        public const string SURVIVORNAME2 = "Caulifla (SSJ2)";
        /// <summary>
        /// Token prefix for the SSJ2 form, passed into CreatePowerupSurvivor from Awake.
        /// </summary>
        public const string SURVIVORNAMEKEY2 = "CAULIFLA2";
        #endregion

        /// <summary>
        /// Built from the display names plus "Body", so it holds "CauliflaBody" and "Caulifla
        /// (SSJ2)Body". These must equal the char1.name values set in CreateSurvivor and
        /// CreatePowerupSurvivor. Only the base body's DBZSurvivorDef receives this list.
        /// </summary>
        private static List<string> powerupBodyList = new List<string> { SURVIVORNAME + "Body", SURVIVORNAME2 + "Body" };
        /// <summary>
        /// Sort slot of the base survivor in character select; the SSJ2 form uses this plus 0.1, so
        /// 15.1 places it directly after the base one.
        /// </summary>
        private static float desiredSortPosition = 15f;

        #region Initialize

        // This is the Awake() void. //
        // This is the first function that gets called by Unity, to remove the need of a constructor. //
        // Useful to initalize your methods and events. //
        private void Awake()
        {
            // Must run first, because every later step loads sprites or models from
            // Assets.MainAssetBundle.
            Assets.PopulateAssets();
            // Shared prefabs must exist before the skill setups run inside the two survivor
            // builders.
            Prefabs.CreatePrefabs();
            // This runs before both skill setups, so AddPrimary's name for the CAULIFLA_M1 token
            // replaces the generic one added here.
            RegisterStates();
            // The base survivor is built before the SSJ2 form, so its sort position and catalog
            // entry exist first.
            CreateSurvivor();
            // Builds the SSJ2 form from the "cauliflaSSJ" model with a default stat multiplier of
            // 2, which the config can override.
            CreatePowerupSurvivor("cauliflaSSJ", SURVIVORNAME2, SURVIVORNAMEKEY2, 2f);
            // Hooks are installed only after both bodies and their catalog entries exist.
            Hook.Hooks();
        }
        #endregion


        /// <summary>
        /// Builds and registers the base body. The order of steps matters: the body's name token
        /// must be set before the catalog registration keyed on it. The survivorDef must be filled
        /// by the setup call before its fields are written.
        /// </summary>
        internal static void CreateSurvivor()
        {
            // The asset name must match an object in the bundle; LoadAsset returns null when no
            // such object exists.
            GameObject modelPrefab = Assets.MainAssetBundle.LoadAsset<GameObject>("caulifla");
            // Starts as null and is filled through the ref parameter; lines further down
            // dereference it without a check.
            SurvivorDef survivorDef = null;
            // Returns the CharacterBody of the newly built body prefab; every stat below
            // overwrites what that setup assigned.
            CharacterBody char1 = DBZSurvivors.SetupNewDBZSurvivor(modelPrefab, SURVIVORNAME, ref survivorDef);

            // This matches the first entry of powerupBodyList.
            char1.name = SURVIVORNAME + "Body";
            // The language entries added below under CAULIFLA_NAME and CAULIFLA_SUBTITLE must use
            // exactly these keys.
            char1.baseNameToken = SURVIVORNAMEKEY + "_NAME";
            char1.subtitleNameToken = SURVIVORNAMEKEY + "_SUBTITLE";
            char1.bodyFlags = CharacterBody.BodyFlags.ImmuneToExecutes;
            char1.rootMotionInMainState = false;
            char1.mainRootSpeed = 0;
            // Base values that CreatePowerupSurvivor multiplies by its stat multiplier; with the
            // default of 2 this 110 health becomes 220.
            char1.baseMaxHealth = 110;
            char1.levelMaxHealth = 33;
            char1.baseRegen = 1.5f;
            char1.levelRegen = 0.2f;
            char1.baseMaxShield = 0;
            char1.levelMaxShield = 0;
            // Move speed, acceleration and jump power are not multiplied in the SSJ2 form, so both
            // forms move alike.
            char1.baseMoveSpeed = 7f;
            char1.levelMoveSpeed = 0f;
            char1.baseAcceleration = 110f;
            char1.baseJumpPower = 15f;
            char1.levelJumpPower = 0f;
            // Per-level growth adds to the base, so at level 3 damage is 12 + 2 * 2.4 = 16.8.
            char1.baseDamage = 12;
            char1.levelDamage = 2.4f;
            char1.baseAttackSpeed = 1;
            char1.levelAttackSpeed = 0f;
            char1.baseCrit = 1f;
            char1.levelCrit = 0f;
            char1.baseArmor = 20f;
            char1.levelArmor = 0f;
            char1.baseJumpCount = 1;
            char1.sprintingSpeedMultiplier = 1.45f;
            char1.wasLucky = false;
            char1.hideCrosshair = false;
            char1.hullClassification = HullClassification.Human;
            // Takes the texture behind the "portrait" sprite, because portraitIcon holds a Texture
            // rather than a Sprite.
            char1.portraitIcon = Assets.MainAssetBundle.LoadAsset<Sprite>("portrait").texture;
            char1.isChampion = false;
            char1.currentVehicle = null;
            char1.skinIndex = 0u;
            // Only the base body gets the DBZUtils pod; the SSJ2 form sets no pod here.
            char1.preferredPodPrefab = DBZUtils.Prefabs.DBZPodPrefab;
            // Components are scaled from 0–255 into Unity's 0–1 range: roughly (0.639, 0.722,
            // 0.098), a yellow-green. The SSJ2 form uses the same color.
            char1.bodyColor = new Color(163f / 255f, 184f / 255f, 25f / 255f);

            // The config object is the source for every powerup coefficient bound below and is
            // also stored on the DBZSurvivorDef.
            ConfigFile config = Utils.CreateConfig(char1);

            // The base body is marked as able to power up, while the SSJ2 form sets this to false.
            // passiveRegen enables ki regeneration on both forms.
            char1.GetComponent<KiBehaviour>().hasPowerup = true;
            char1.GetComponent<KiBehaviour>().passiveRegen = true;
            // Raises the first child of the model base by 0.4 units. GetChild throws if the model
            // base has no child, so the model hierarchy must keep at least one.
            char1.GetComponent<ModelLocator>().modelBaseTransform.GetChild(0).localPosition = new Vector3(0, 0.4f, 0f);

            #region DBZ survivor def (VOs)
            // Bundles this survivor's voice lines, effect color, config and powerup tuning into
            // one catalog entry.
            DBZSurvivorDef dbzDef = ScriptableObject.CreateInstance<DBZSurvivorDef>();

            dbzDef.attackVO = Sounds.Play_Caulifla_Attack;
            dbzDef.bossEncounterVO = Sounds.Play_Caulifla_Encounter;
            dbzDef.bossKillVO = Sounds.Play_Caulifla_BossKill;
            dbzDef.heavyHitVO = Sounds.Play_Caulifla_HeavyDamage;
            dbzDef.killVO = Sounds.Play_Caulifla_Kill;
            dbzDef.lightHitVO = Sounds.Play_Caulifla_Damage;
            dbzDef.skillVO = Sounds.Play_Caulifla_Skill;
            dbzDef.deathVO = Sounds.Play_Caulifla_Death;
            dbzDef.powerupVO = Sounds.Play_Caulifla_Powerup;

            // The base form uses red effects and the SSJ2 form uses white.
            dbzDef.vfxColor = DBZSurvivorDef.VFXColor.red;

            dbzDef.config = config;
            // Hands over the shared list of body names, so the catalog entry knows both forms'
            // body names.
            dbzDef.powerupBodyList = powerupBodyList;
            #region memory config
            // Each .Value is read once here, so a later edit to the config entry does not reach
            // this struct until the game restarts. Bind returns the existing entry when the file
            // already defines the key, so the defaults apply only to a fresh config. Going by the
            // description text, a regular kill at defaults with a powerupCount of 2 gives 0.01 *
            // 1.0 * 2 = 0.02.
            dbzDef.memory = new DBZSurvivorDef.PowerupMemory()
            {

                //PER TICK
                spentKiCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Ki Spent", "Coefficient"), 0.0025f, new ConfigDescription("")).Value,

                //PER KILL
                baseKillCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Base Kill", "Coefficient"), 1.0f, new ConfigDescription("FinalValue = xKillCoeff * baseKillCoefficient * powerupCount")).Value,
                regularKillCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Regular Enemy Kill", "Coefficient"), 0.01f, new ConfigDescription("")).Value,
                eliteKillCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Elite Kill", "Coefficient"), 0.02f, new ConfigDescription("")).Value,
                bossKillCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Boss Kill", "Coefficient"), 0.035f, new ConfigDescription("")).Value,

                //PER ITEM?
                baseItemCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Base Item", "Coefficient"), 1.0f, new ConfigDescription("FinalValue = xItemCoeff * baseItemCoefficient * powerupCount")).Value,
                whiteItemCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: White Item", "Coefficient"), 0.001f, new ConfigDescription("")).Value,
                greenItemCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Green Item", "Coefficient"), 0.002f, new ConfigDescription("")).Value,
                bossItemCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Boss Item", "Coefficient"), 0.003f, new ConfigDescription("")).Value,
                redItemCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Red Item", "Coefficient"), 0.0035f, new ConfigDescription("")).Value,
                lunarItemMaxCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Lunar Item Max Coefficient", "Coefficient"), 0.004f, new ConfigDescription("Random chance between 0 and this value.")).Value,
                moddedTierItemCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Modded Tier Item", "Coefficient"), 0.0025f, new ConfigDescription("")).Value,

                //Per damage
                baseDamageDealtCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Damage Dealt", "Coefficient"), 0.0000005f, new ConfigDescription("FinalValue = xDamageDealt * baseDamageCoefficient * powerupCount. Item procs count towards powerup gains.")).Value,
                baseDamageTakenCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Damage Taken", "Coefficient"), 0.000005f, new ConfigDescription("FinalValue = xDamageTaken * baseDamageCoefficient * powerupCount")).Value,

                //Kills for Bonus
                requiredKillsForBonus = config.Bind<int>(new ConfigDefinition("Powerup: Required Kills For Bonus Gain", "Kills"), 100, new ConfigDescription("")).Value,
                bonusBasedOnRequiredKills = config.Bind<float>(new ConfigDefinition("Powerup: Bonus Based On Required Kills", "Bonus"), 0.0025f, new ConfigDescription("FinalValue = bonusBasedOnRequiredKills * powerupCount")).Value,
            };

            #endregion

            // Keyed by "CAULIFLA_NAME", so this must come after baseNameToken is assigned; the
            // SSJ2 form is stored under "CAULIFLA2_NAME".
            DBZSurvivorCatalog.AddDBZSurvivorDef(char1.baseNameToken, dbzDef);

            #endregion

            #region language


            // Built by joining four lines that mix literal \r\n pairs with Environment.NewLine. It
            // is registered as CAULIFLA_DESCRIPTION below.
            string description =
"<style=cSub>\r\n\r\n< ! > " + Environment.NewLine +
"<style=cSub>\r\n\r\n< ! > " + Environment.NewLine +
"<style=cSub>\r\n\r\n< ! > " + Environment.NewLine +
"<style=cSub>\r\n\r\n< ! > ";
            string outro = "..and so she left.";

            string fail = "..and so she vanished.";

            // Each key is the token prefix plus a suffix; the _NAME and _SUBTITLE keys match the
            // tokens assigned to the body above.
            LanguageAPI.Add(SURVIVORNAMEKEY + "_NAME", SURVIVORNAME);
            LanguageAPI.Add(SURVIVORNAMEKEY + "_DESCRIPTION", description);
            // The subtitle token is registered with an empty string.
            LanguageAPI.Add(SURVIVORNAMEKEY + "_SUBTITLE", "");
            LanguageAPI.Add(SURVIVORNAMEKEY + "_OUTRO", outro);
            LanguageAPI.Add(SURVIVORNAMEKEY + "_FAIL", fail);
            #endregion

            // The character-select color matches the in-game body color.
            survivorDef.primaryColor = char1.bodyColor;
            // Derives the character-select display object "CauliflaDisplay" from the same model
            // prefab that the body was built from.
            survivorDef.displayPrefab = Utils.RemoveDither(modelPrefab, SURVIVORNAME + "Display");

            survivorDef.desiredSortPosition = desiredSortPosition;
            // Needs the SkillLocator on the body prefab; this adds four new GenericSkill
            // components to that object.
            SkillSetup(char1.gameObject);
            // Attaches the hitbox to the loaded model prefab, not to the body object.
            AddHitBoxes(modelPrefab.transform);

            // Registers the model with a fixed position for the survivor scene. Only the base form
            // does this; the SSJ2 form is hidden by default.
            DBZSurvivors.survivorSceneProps.Add(modelPrefab, new DBZSurvivors.TransformMemory { position = new Vector3(0.26f, 1.157f, 10.7f) });
        }

        /// <summary>
        /// Builds a transformed form from any model and name, scaling the base form's numbers by a
        /// config-bound multiplier. Only SURVIVORNAME2 gets a tailored sort position and portrait
        /// in the switch below. The returned body starts in BasePowerupSpawnState, and its skills
        /// come from PowerupSkillSetup.
        /// </summary>
        internal static void CreatePowerupSurvivor(string modelName, string survivorName, string survivorNameKey, float statMultValue)
        {
            GameObject modelPrefab = Assets.MainAssetBundle.LoadAsset<GameObject>(modelName);
            SurvivorDef survivorDef = null;
            CharacterBody char1 = DBZSurvivors.SetupNewDBZSurvivor(modelPrefab, survivorName, ref survivorDef);

            // Only this form gets an aim indicator component.
            char1.gameObject.AddComponent<DBZAimIndicator>();

            // The multiplier must be bound from this config before any stat below uses it.
            ConfigFile config = Utils.CreateConfig(char1);

            // The statMultValue argument is only the default. Once the config holds a value, that
            // value wins, e.g. a stored 1.5 makes base health 165 instead of 220.
            float baseCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Stat Multiplier", "Multiplier"), statMultValue, new ConfigDescription("")).Value;

            // For SURVIVORNAME2 this gives "Caulifla (SSJ2)Body", the second entry of
            // powerupBodyList.
            char1.name = survivorName + "Body";
            char1.baseNameToken = survivorNameKey + "_NAME";
            char1.subtitleNameToken = survivorNameKey + "_SUBTITLE";
            char1.bodyFlags = CharacterBody.BodyFlags.ImmuneToExecutes;
            char1.rootMotionInMainState = false;
            char1.mainRootSpeed = 0;
            // With the default multiplier of 2: 220 health (+66 per level), 3 regen (+0.4 per
            // level), 24 damage (+4.8 per level), 2 crit and 40 armor.
            char1.baseMaxHealth = 110f * baseCoefficient;
            char1.levelMaxHealth = 33f * baseCoefficient;
            char1.baseRegen = 1.5f * baseCoefficient;
            char1.levelRegen = 0.2f * baseCoefficient;
            char1.baseMaxShield = 0;
            char1.levelMaxShield = 0;
            char1.baseMoveSpeed = 7f;
            char1.levelMoveSpeed = 0f;
            char1.baseAcceleration = 110f;
            char1.baseJumpPower = 15f;
            char1.levelJumpPower = 0f;
            char1.baseDamage = 12f * baseCoefficient;
            char1.levelDamage = 2.4f * baseCoefficient;
            // Attack speed, jump count and sprint multiplier are left unscaled.
            char1.baseAttackSpeed = 1;
            char1.levelAttackSpeed = 0f;
            char1.baseCrit = 1f * baseCoefficient;
            char1.levelCrit = 0f;
            char1.baseArmor = 20f * baseCoefficient;
            char1.levelArmor = 0f;
            char1.baseJumpCount = 1;
            char1.sprintingSpeedMultiplier = 1.45f;
            char1.wasLucky = false;
            char1.hideCrosshair = false;
            char1.hullClassification = HullClassification.Human;
            char1.isChampion = false;
            char1.currentVehicle = null;
            char1.skinIndex = 0u;
            char1.bodyColor = new Color(163f / 255f, 184f / 255f, 25f / 255f);
            // Raises the aim origin to 1 unit above the body's root.
            char1.aimOriginTransform.localPosition = new Vector3(0, 1f, 0);

            // With a multiplier of 2, max ki becomes 2 and passive regeneration becomes 0.04,
            // twice the base unit values written here.
            KiBehaviour ki = char1.GetComponent<KiBehaviour>();
            // Set to false, unlike the base body, so this form is not flagged as able to power up.
            ki.hasPowerup = false;
            ki.maxKiValue = 1f * baseCoefficient;
            ki.passiveRegenValue = 0.02f * baseCoefficient;
            ki.passiveRegen = true;

            // GetComponent returns the first EntityStateMachine on the body, so only that machine
            // starts in the powerup spawn state.
            EntityStateMachine machine = char1.GetComponent<EntityStateMachine>();
            machine.initialStateType = new SerializableEntityStateType(typeof(BasePowerupSpawnState));

            #region DBZ survivor def (VOs)
            DBZSurvivorDef dbzDef = ScriptableObject.CreateInstance<DBZSurvivorDef>();

            dbzDef.config = config;

            dbzDef.attackVO = Sounds.Play_Caulifla_Attack;
            dbzDef.bossEncounterVO = Sounds.Play_Caulifla_Encounter;
            dbzDef.bossKillVO = Sounds.Play_Caulifla_BossKill;
            dbzDef.heavyHitVO = Sounds.Play_Caulifla_HeavyDamage;
            dbzDef.killVO = Sounds.Play_Caulifla_Kill;
            dbzDef.lightHitVO = Sounds.Play_Caulifla_Damage;
            dbzDef.skillVO = Sounds.Play_Caulifla_Skill;
            dbzDef.deathVO = Sounds.Play_Caulifla_Death;
            dbzDef.powerupVO = Sounds.Play_Caulifla_Powerup;

            // White effects tell this form apart from the red base form.
            dbzDef.vfxColor = DBZSurvivorDef.VFXColor.white;

            #region memory config
            // Binds the same keys and defaults as the base survivor, but through this body's
            // config object. The values are read once, as in CreateSurvivor.
            dbzDef.memory = new DBZSurvivorDef.PowerupMemory()
            {


                //PER TICK
                spentKiCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Ki Spent", "Coefficient"), 0.0025f, new ConfigDescription("")).Value,

                //PER KILL
                baseKillCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Base Kill", "Coefficient"), 1.0f, new ConfigDescription("FinalValue = xKillCoeff * baseKillCoefficient * powerupCount")).Value,
                regularKillCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Regular Enemy Kill", "Coefficient"), 0.01f, new ConfigDescription("")).Value,
                eliteKillCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Elite Kill", "Coefficient"), 0.02f, new ConfigDescription("")).Value,
                bossKillCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Boss Kill", "Coefficient"), 0.035f, new ConfigDescription("")).Value,

                //PER ITEM?
                baseItemCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Base Item", "Coefficient"), 1.0f, new ConfigDescription("FinalValue = xItemCoeff * baseItemCoefficient * powerupCount")).Value,
                whiteItemCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: White Item", "Coefficient"), 0.001f, new ConfigDescription("")).Value,
                greenItemCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Green Item", "Coefficient"), 0.002f, new ConfigDescription("")).Value,
                bossItemCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Boss Item", "Coefficient"), 0.003f, new ConfigDescription("")).Value,
                redItemCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Red Item", "Coefficient"), 0.0035f, new ConfigDescription("")).Value,
                lunarItemMaxCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Lunar Item Max Coefficient", "Coefficient"), 0.004f, new ConfigDescription("Random chance between 0 and this value.")).Value,
                moddedTierItemCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Modded Tier Item", "Coefficient"), 0.0025f, new ConfigDescription("")).Value,

                //Per damage
                baseDamageDealtCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Damage Dealt", "Coefficient"), 0.0000005f, new ConfigDescription("FinalValue = xDamageDealt * baseDamageCoefficient * powerupCount. Item procs count towards powerup gains.")).Value,
                baseDamageTakenCoefficient = config.Bind<float>(new ConfigDefinition("Powerup: Damage Taken", "Coefficient"), 0.000005f, new ConfigDescription("FinalValue = xDamageTaken * baseDamageCoefficient * powerupCount")).Value,

                //Kills for Bonus
                requiredKillsForBonus = config.Bind<int>(new ConfigDefinition("Powerup: Required Kills For Bonus Gain", "Kills"), 100, new ConfigDescription("")).Value,
                bonusBasedOnRequiredKills = config.Bind<float>(new ConfigDefinition("Powerup: Bonus Based On Required Kills", "Bonus"), 0.0025f, new ConfigDescription("FinalValue = bonusBasedOnRequiredKills * powerupCount")).Value,
            };

            #endregion

            #endregion

            // Same 0.4 lift of the model's first child as the base body; this also needs at least
            // one child.
            char1.GetComponent<ModelLocator>().modelBaseTransform.GetChild(0).localPosition = new Vector3(0, 0.4f, 0f);

            // Any survivorName other than SURVIVORNAME2 keeps the sort position that
            // SetupNewDBZSurvivor left and gets no portrait.
            switch (survivorName)
            {
                // A sort position of 15 + 0.1 = 15.1 places the form right after the base
                // survivor. The portrait is loaded from the "portraitSSJ2" sprite.
                case SURVIVORNAME2: survivorDef.desiredSortPosition = desiredSortPosition + 0.1f; char1.portraitIcon = Assets.MainAssetBundle.LoadAsset<Sprite>("portraitSSJ2").texture; break;
            }

            // Stored under the "CAULIFLA2_NAME" token; no powerupBodyList is assigned to this
            // entry.
            DBZSurvivorCatalog.AddDBZSurvivorDef(char1.baseNameToken, dbzDef);

            #region language
            // The fifth line adds the text about filling the transformation bar.
            string description =
"<style=cSub>\r\n\r\n< ! > " + Environment.NewLine +
"<style=cSub>\r\n\r\n< ! > " + Environment.NewLine +
"<style=cSub>\r\n\r\n< ! > " + Environment.NewLine +
"<style=cSub>\r\n\r\n< ! > " + Environment.NewLine +
"<style=cSub>\r\n\r\n< ! > Fill up your transformation bar by beating enemies, using skills, and playing the game in general.";
            string outro = "..and so she left.";

            string fail = "..and so she vanished.";

            // Uses the parameters rather than the constants, so the keys follow whatever name and
            // key were passed in.
            LanguageAPI.Add(survivorNameKey + "_NAME", survivorName);
            LanguageAPI.Add(survivorNameKey + "_DESCRIPTION", description);
            LanguageAPI.Add(survivorNameKey + "_SUBTITLE", "");
            LanguageAPI.Add(survivorNameKey + "_OUTRO", outro);
            LanguageAPI.Add(survivorNameKey + "_FAIL", fail);
            #endregion

            survivorDef.primaryColor = char1.bodyColor;
            survivorDef.displayPrefab = Utils.RemoveDither(modelPrefab, survivorName + "Display");

            // Defaults to true, so this form stays out of character select unless the config entry
            // is set to false.
            survivorDef.hidden = config.Bind<bool>(new ConfigDefinition("Hidden Survivor", "Hidden"), true, new ConfigDescription("Hide in Character Select")).Value;


            // Uses the powerup skill set: the same primary and utility as the base form, with
            // different secondary and special skills.
            PowerupSkillSetup(char1.gameObject);
            // Each form's model prefab gets its own Punch hitbox.
            AddHitBoxes(modelPrefab.transform);
        }


        #region Hitboxes
        /// <summary>
        /// Creates a 3 x 3 x 3.3 hitbox named "Punch" under the given transform and places it 0.7
        /// up and 1 forward in that transform's local space.
        /// </summary>
        static void AddHitBoxes(Transform parent)
        {
            var Punch = Utils.CreateHitbox("Punch", parent, new Vector3(3f, 3f, 3.3f));
            Punch.transform.localPosition = new Vector3(0f, 0.7f, 1f);
        }
        #endregion

        #region register states to network

        /// <summary>
        /// Adds only a single language entry for the primary skill token, with the generic value
        /// "Primary".
        /// </summary>
        private void RegisterStates()
        {
            LanguageAPI.Add("CAULIFLA_M1", "Primary");

        }
        #endregion

        #region skills

        #region powerup
        /// <summary>
        /// Special skill of the SSJ2 form: runs CrushStream on the "NoMovement" state machine,
        /// costs 0.55 ki, and holds one charge on a 12 second cooldown. The cooldown starts only
        /// when the skill ends.
        /// </summary>
        private static void AddSpecialP(SkillLocator skillLocator)
        {

            DBZSkillDef dbzSkill = ScriptableObject.CreateInstance<DBZSkillDef>();
            dbzSkill.activationStateMachineName = "NoMovement";
            dbzSkill.activationState = new SerializableEntityStateType(typeof(CrushStream));
            dbzSkill.baseMaxStock = 1;
            dbzSkill.baseRechargeInterval = 12f;
            dbzSkill.beginSkillCooldownOnSkillEnd = true;
            dbzSkill.canceledFromSprinting = false;
            dbzSkill.fullRestockOnAssign = true;
            dbzSkill.interruptPriority = InterruptPriority.Any;
            dbzSkill.isCombatSkill = true;
            dbzSkill.mustKeyPress = false;
            dbzSkill.cancelSprintingOnActivation = true;
            dbzSkill.rechargeStock = 1;
            dbzSkill.requiredStock = 1;
            dbzSkill.stockToConsume = 1;
            dbzSkill.icon = DBZUtils.Prefabs.oneHKamehamehaIconRED;
            dbzSkill.skillDescriptionToken = "DBZ_CRUSHSTREAM_SKILL_DESCRIPTION";
            dbzSkill.skillName = "DBZ_CRUSHSTREAM_SKILL_NAME";
            dbzSkill.skillNameToken = "DBZ_CRUSHSTREAM_SKILL_NAME";
            dbzSkill.kiCost = 0.55f;
            ContentAddition.AddSkillDef(dbzSkill);

            // A new GenericSkill is added on every call, so calling this twice on one body leaves
            // two special slots with only the last one referenced.
            skillLocator.special = skillLocator.gameObject.AddComponent<GenericSkill>(); //adds genericskill component to the skillLocator

            SkillFamily specialFamily = ScriptableObject.CreateInstance<SkillFamily>();
            // The array has exactly one slot, so variants[0] below is the only valid index.
            specialFamily.variants = new SkillFamily.Variant[1];

            // Sets the slot's private backing field by reflection; the next line reads the same
            // family back through the skillFamily property.
            R2API.Utils.Reflection.SetFieldValue(skillLocator.special, "_skillFamily", specialFamily);
            SkillFamily skillFamily = skillLocator.special.skillFamily;

            //Assigns several fields of the first variant
            skillFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = dbzSkill,
                viewableNode = new ViewablesCatalog.Node(dbzSkill.skillNameToken, false, null)
            };

            // Registers the family with the game; the skill def was registered separately above.
            ContentAddition.AddSkillFamily(skillFamily);
        }

        /// <summary>
        /// Secondary skill of the SSJ2 form: runs DoubleCrushCast on the "Weapon" machine with one
        /// charge, a 6 second cooldown and a ki cost of 0.2.
        /// </summary>
        private static void AddSecondaryP(SkillLocator skillLocator)
        {

            DBZSkillDef dbzSkill = ScriptableObject.CreateInstance<DBZSkillDef>();
            dbzSkill.activationStateMachineName = "Weapon";
            dbzSkill.activationState = new SerializableEntityStateType(typeof(DoubleCrushCast));
            dbzSkill.baseMaxStock = 1;
            dbzSkill.baseRechargeInterval = 6f;
            dbzSkill.beginSkillCooldownOnSkillEnd = true;
            dbzSkill.canceledFromSprinting = false;
            dbzSkill.fullRestockOnAssign = true;
            // Uses the Skill interrupt priority, unlike the Any priority of the other skills here.
            dbzSkill.interruptPriority = InterruptPriority.Skill;
            dbzSkill.isCombatSkill = true;
            dbzSkill.mustKeyPress = false;
            dbzSkill.cancelSprintingOnActivation = true;
            dbzSkill.rechargeStock = 1;
            dbzSkill.requiredStock = 1;
            dbzSkill.stockToConsume = 1;
            dbzSkill.icon = DBZUtils.Prefabs.doubleCrushIcon;
            dbzSkill.skillDescriptionToken = "DBZ_DOUBLECRUSH_SKILL_DESCRIPTION";
            dbzSkill.skillName = "DBZ_DOUBLECRUSH_SKILL_NAME";
            dbzSkill.skillNameToken = "DBZ_DOUBLECRUSH_SKILL_NAME";
            dbzSkill.kiCost = 0.2f;
            ContentAddition.AddSkillDef(dbzSkill);

            skillLocator.secondary = skillLocator.gameObject.AddComponent<GenericSkill>(); //adds genericskill component to the skillLocator

            SkillFamily secondaryFamily = ScriptableObject.CreateInstance<SkillFamily>();
            secondaryFamily.variants = new SkillFamily.Variant[1];

            R2API.Utils.Reflection.SetFieldValue(skillLocator.secondary, "_skillFamily", secondaryFamily);
            SkillFamily skillFamily = skillLocator.secondary.skillFamily;

            //Assigns several fields of the first variant
            skillFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = dbzSkill,
                viewableNode = new ViewablesCatalog.Node(dbzSkill.skillNameToken, false, null)
            };

            ContentAddition.AddSkillFamily(skillFamily);
        }

        #endregion




        /// <summary>
        /// Adds the four slots in the order primary, secondary, utility, special. AddPrimary and
        /// AddUtility are shared with SkillSetup, but each call creates new skill defs and families
        /// for this body.
        /// </summary>
        static void PowerupSkillSetup(GameObject characterPrefab)
        {
            SkillLocator skillLocator = characterPrefab.GetComponent<SkillLocator>();

            //important that Prefabs.CreatePrefabs() is called in awake or else this would throw a NullRefException
            //btw this assigns the active skill through editing the skilldef
            AddPrimary(skillLocator);
            // These two calls select the SSJ2-specific skills instead of the base form's
            // AddSecondary and AddSpecial.
            AddSecondaryP(skillLocator);
            AddUtility(skillLocator);
            AddSpecialP(skillLocator);
        }

        /// <summary>
        /// Base-form counterpart of PowerupSkillSetup, with the same slot order but the base
        /// secondary and special skills.
        /// </summary>
        static void SkillSetup(GameObject characterPrefab)
        {
            SkillLocator skillLocator = characterPrefab.GetComponent<SkillLocator>();

            //important that Prefabs.CreatePrefabs() is called in awake or else this would throw a NullRefException
            //btw this assigns the active skill through editing the skilldef
            AddPrimary(skillLocator);
            // The base secondary is the red charged projectile, and the base special below is the
            // ray blast.
            AddSecondary(skillLocator);
            AddUtility(skillLocator);
            AddSpecial(skillLocator);
        }

        #region base

        /// <summary>
        /// Shared primary for both forms: a melee state on the "Weapon" machine. It is called once
        /// per form, so two separate skill defs are registered, both named "CAULIFLA_M1".
        /// </summary>
        private static void AddPrimary(SkillLocator skillLocator)
        {

            DBZSkillDef dbzSkill = ScriptableObject.CreateInstance<DBZSkillDef>();

            #region primary name
            // This is added during skill setup, after RegisterStates added the same token with a
            // generic value, so this name is the one shown.
            LanguageAPI.Add("CAULIFLA_M1", "Rampage");
            #endregion

            dbzSkill.activationStateMachineName = "Weapon";
            dbzSkill.activationState = new SerializableEntityStateType(typeof(DBZMeleeSkillState));
            // Every stock value is zero, so there is no stock to gate or deplete, and the 0 second
            // recharge interval has nothing to refill.
            dbzSkill.baseMaxStock = 0;
            dbzSkill.baseRechargeInterval = 0f;
            dbzSkill.beginSkillCooldownOnSkillEnd = true;
            dbzSkill.canceledFromSprinting = false;
            dbzSkill.fullRestockOnAssign = true;
            dbzSkill.interruptPriority = InterruptPriority.Any;
            dbzSkill.isCombatSkill = true;
            dbzSkill.mustKeyPress = false;
            dbzSkill.cancelSprintingOnActivation = true;
            dbzSkill.rechargeStock = 0;
            dbzSkill.requiredStock = 0;
            dbzSkill.stockToConsume = 0;
            // The icon comes from the "primary" sprite in this plugin's bundle, not from DBZUtils
            // prefabs.
            dbzSkill.icon = Assets.MainAssetBundle.LoadAsset<Sprite>("primary");
            dbzSkill.skillDescriptionToken = "DBZ_MELEE_SKILL_DESCRIPTION";
            // Both skillName and skillNameToken use the token given the "Rampage" name above.
            dbzSkill.skillName = "CAULIFLA_M1";
            dbzSkill.skillNameToken = "CAULIFLA_M1";
            ContentAddition.AddSkillDef(dbzSkill);

            skillLocator.primary = skillLocator.gameObject.AddComponent<GenericSkill>(); //adds genericskill component to the skillLocator

            SkillFamily primaryFamily = ScriptableObject.CreateInstance<SkillFamily>();
            primaryFamily.variants = new SkillFamily.Variant[1];

            R2API.Utils.Reflection.SetFieldValue(skillLocator.primary, "_skillFamily", primaryFamily);
            SkillFamily skillFamily = skillLocator.primary.skillFamily;

            //Assigns several fields of the first variant
            skillFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = dbzSkill,
                viewableNode = new ViewablesCatalog.Node(dbzSkill.skillNameToken, false, null)
            };

            ContentAddition.AddSkillFamily(skillFamily);
        }

        /// <summary>
        /// Base secondary: a charged projectile state on the "NoMovement" machine with one charge,
        /// a 6 second cooldown and a ki cost of 0.2.
        /// </summary>
        private static void AddSecondary(SkillLocator skillLocator)
        {
            DBZSkillDef dbzSkill = ScriptableObject.CreateInstance<DBZSkillDef>();
            dbzSkill.activationStateMachineName = "NoMovement";
            dbzSkill.activationState = new SerializableEntityStateType(typeof(ChargeProjectileChargeStateRed));
            dbzSkill.baseMaxStock = 1;
            dbzSkill.baseRechargeInterval = 6f;
            dbzSkill.beginSkillCooldownOnSkillEnd = true;
            dbzSkill.canceledFromSprinting = false;
            dbzSkill.fullRestockOnAssign = true;
            dbzSkill.interruptPriority = InterruptPriority.Any;
            dbzSkill.isCombatSkill = true;
            dbzSkill.mustKeyPress = false;
            dbzSkill.cancelSprintingOnActivation = true;
            dbzSkill.rechargeStock = 1;
            dbzSkill.requiredStock = 1;
            dbzSkill.stockToConsume = 1;
            dbzSkill.icon = DBZUtils.Prefabs.lightgrenadeRED;
            dbzSkill.skillDescriptionToken = "DBZ_CRUSHCANNON_SKILL_DESCRIPTION";
            dbzSkill.skillName = "DBZ_CRUSHCANNON_SKILL_NAME";
            dbzSkill.skillNameToken = "DBZ_CRUSHCANNON_SKILL_NAME";
            dbzSkill.kiCost = 0.2f;
            ContentAddition.AddSkillDef(dbzSkill);

            skillLocator.secondary = skillLocator.gameObject.AddComponent<GenericSkill>(); //adds genericskill component to the skillLocator

            SkillFamily secondaryFamily = ScriptableObject.CreateInstance<SkillFamily>();
            secondaryFamily.variants = new SkillFamily.Variant[1];

            R2API.Utils.Reflection.SetFieldValue(skillLocator.secondary, "_skillFamily", secondaryFamily);
            SkillFamily skillFamily = skillLocator.secondary.skillFamily;

            //Assigns several fields of the first variant
            skillFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = dbzSkill,
                viewableNode = new ViewablesCatalog.Node(dbzSkill.skillNameToken, false, null)
            };

            ContentAddition.AddSkillFamily(skillFamily);
        }

        /// <summary>
        /// Shared utility: BaseKiState on the "NoMovement" machine, marked as a ki charge skill.
        /// Like the primary, all its stock values are zero, and it sets no ki cost.
        /// </summary>
        private static void AddUtility(SkillLocator skillLocator)
        {

            DBZSkillDef dbzSkill = ScriptableObject.CreateInstance<DBZSkillDef>();

            dbzSkill.activationStateMachineName = "NoMovement";
            dbzSkill.activationState = new SerializableEntityStateType(typeof(BaseKiState));
            dbzSkill.baseMaxStock = 0;
            dbzSkill.baseRechargeInterval = 0f;
            dbzSkill.beginSkillCooldownOnSkillEnd = true;
            dbzSkill.canceledFromSprinting = false;
            dbzSkill.fullRestockOnAssign = true;
            dbzSkill.interruptPriority = InterruptPriority.Any;
            dbzSkill.isCombatSkill = true;
            dbzSkill.mustKeyPress = false;
            dbzSkill.cancelSprintingOnActivation = true;
            dbzSkill.rechargeStock = 0;
            dbzSkill.requiredStock = 0;
            dbzSkill.stockToConsume = 0;
            dbzSkill.icon = Assets.MainAssetBundle.LoadAsset<Sprite>("utility");
            dbzSkill.skillDescriptionToken = "DBZ_KICHARGE_DESCRIPTION";
            dbzSkill.skillName = "DBZ_KICHARGE_NAME";
            dbzSkill.skillNameToken = "DBZ_KICHARGE_NAME";
            // Flags this def as a ki charge skill, the only skill here with this flag.
            dbzSkill.isKiCharge = true;
            ContentAddition.AddSkillDef(dbzSkill);

            skillLocator.utility = skillLocator.gameObject.AddComponent<GenericSkill>(); //adds genericskill component to the skillLocator

            SkillFamily utilityFamily = ScriptableObject.CreateInstance<SkillFamily>();
            utilityFamily.variants = new SkillFamily.Variant[1];

            R2API.Utils.Reflection.SetFieldValue(skillLocator.utility, "_skillFamily", utilityFamily);
            SkillFamily skillFamily = skillLocator.utility.skillFamily;

            //Assigns several fields of the first variant
            skillFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = dbzSkill,
                viewableNode = new ViewablesCatalog.Node(dbzSkill.skillNameToken, false, null)
            };

            ContentAddition.AddSkillFamily(skillFamily);
        }

        /// <summary>
        /// Base special: RayBlastState on the "NoMovement" machine with one charge and a 12 second
        /// cooldown. It sets no ki cost, unlike the SSJ2 special.
        /// </summary>
        private static void AddSpecial(SkillLocator skillLocator)
        {

            DBZSkillDef dbzSkill = ScriptableObject.CreateInstance<DBZSkillDef>();
            

            dbzSkill.activationStateMachineName = "NoMovement";
            dbzSkill.activationState = new SerializableEntityStateType(typeof(RayBlastState));
            dbzSkill.baseMaxStock = 1;
            dbzSkill.baseRechargeInterval = 12f;
            dbzSkill.beginSkillCooldownOnSkillEnd = true;
            dbzSkill.canceledFromSprinting = false;
            dbzSkill.fullRestockOnAssign = true;
            dbzSkill.interruptPriority = InterruptPriority.Any;
            dbzSkill.isCombatSkill = true;
            dbzSkill.mustKeyPress = false;
            dbzSkill.cancelSprintingOnActivation = true;
            dbzSkill.rechargeStock = 1;
            dbzSkill.requiredStock = 1;
            dbzSkill.stockToConsume = 1;
            dbzSkill.icon = DBZUtils.Prefabs.rayBlastIcon;
            dbzSkill.skillDescriptionToken = "DBZ_RAYBLAST_SKILL_DESCRIPTION";
            dbzSkill.skillName = "DBZ_RAYBLAST_SKILL_NAME";
            dbzSkill.skillNameToken = "DBZ_RAYBLAST_SKILL_NAME";
            ContentAddition.AddSkillDef(dbzSkill);

            // Like the other helpers, this adds a fresh GenericSkill, so it must run once per
            // body.
            skillLocator.special = skillLocator.gameObject.AddComponent<GenericSkill>(); //adds genericskill component to the skillLocator

            SkillFamily specialFamily = ScriptableObject.CreateInstance<SkillFamily>();
            specialFamily.variants = new SkillFamily.Variant[1];

            R2API.Utils.Reflection.SetFieldValue(skillLocator.special, "_skillFamily", specialFamily);
            SkillFamily skillFamily = skillLocator.special.skillFamily;

            //Assigns several fields of the first variant
            skillFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = dbzSkill,
                viewableNode = new ViewablesCatalog.Node(dbzSkill.skillNameToken, false, null)
            };

            // Registering the family completes the slot; variants[0] must already be filled by the
            // assignment above.
            ContentAddition.AddSkillFamily(skillFamily);
        }
        #endregion
        #endregion
    }
}
