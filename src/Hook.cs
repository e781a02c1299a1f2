/*
 * Hooks subscribes an empty handler to R2API's stat-coefficient event, so no stat is changed.
 */
using R2API;
using RoR2;
namespace Caulifla
{
	internal class Hook
	{
		internal static void Hooks()
		{
			RecalculateStatsAPI.GetStatCoefficients += RecalculateStatsAPI_GetStatCoefficients;
		}
		internal static void RecalculateStatsAPI_GetStatCoefficients(CharacterBody sender, RecalculateStatsAPI.StatHookEventArgs args)
		{
		}
	}
}
