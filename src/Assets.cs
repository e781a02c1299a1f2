/*
 * Loads embedded resources from the executing assembly: a cached asset bundle and a sound bank
 * registered with R2API's SoundAPI.
 */
using R2API;
using System.IO;
using UnityEngine;

namespace Caulifla
{
    class Assets
    {
        public static AssetBundle MainAssetBundle = null;

        public static void PopulateAssets()
		{
			// Only the first call loads the bundle; the sound bank below is added again on each
			// call.
			if (MainAssetBundle == null)
			{
				using (var assetStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Caulifla.cauliflaassets"))
				{
					MainAssetBundle = AssetBundle.LoadFromStream(assetStream);
				}
			}
			using (Stream manifestResourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Caulifla.Caulifla.bnk"))
			{
				byte[] array = new byte[manifestResourceStream.Length];
				manifestResourceStream.Read(array, 0, array.Length);
				SoundAPI.SoundBanks.Add(array);
			}
		}
	}
}
