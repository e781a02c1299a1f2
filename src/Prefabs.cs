/*
 * Holds an internal static CreatePrefabs method whose body runs no statements.
 */
using RoR2;
using RoR2.Skills;
using UnityEngine;
using System.Runtime.CompilerServices;
using DBZUtils;

namespace Caulifla
{
    class Prefabs
    {
        internal static void CreatePrefabs()
        {
        }
    }
}
