/*
 * Holds shared project settings for text encoding and asset bundle naming.
 */
using System.Text;
using UnityEngine;

namespace EasyAssets
{
	public static class ProjectSetting
	{
		public static Encoding textEncoding
		{
			get
			{
				// Passing false omits the byte order mark, and each read builds a new instance.
				return new UTF8Encoding( false );
			}
		}

		public static bool assetBundleNameUseGUID = false;
	}
}
