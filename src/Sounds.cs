/*
 * Defines fixed unsigned integer sound identifiers, one per named event, as public static fields
 * readable without an instance.
 */
using R2API;

namespace Caulifla
{
    class Sounds
    {
        /// <summary>
        /// These are readonly rather than const, so callers read them at run time instead of
        /// compiling the values in.
        /// </summary>
        public static readonly uint Play_Caulifla_Death = 86902062;
        public static readonly uint Play_Caulifla_Attack = 440229500;
        public static readonly uint Play_Caulifla_Powerup = 752218860;
        public static readonly uint Play_Caulifla_BossKill = 818183807;
        public static readonly uint Play_Caulifla_Kill = 1115939288;
        public static readonly uint Play_Caulifla_HeavyDamage = 1486319714;
        public static readonly uint Play_Caulifla_Encounter = 2823129807;
        public static readonly uint Play_Caulifla_Damage = 3253773459;
        public static readonly uint Play_Caulifla_Skill = 3818715767;
    }
}
