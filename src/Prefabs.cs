using RoR2;
using RoR2.Hologram;
using RoR2.Skills;
using UnityEngine;
using R2API.Networking.Interfaces;
using UnitySkillTemplate;
using System.Runtime.CompilerServices;
using DBZUtilities;

namespace Caulifla
{
    class Prefabs
    {
        /// <summary>
        /// Intentionally empty; calling it creates no prefabs and has no side effects.
        /// </summary>
        internal static void CreatePrefabs()
        {
        }
    }
}
