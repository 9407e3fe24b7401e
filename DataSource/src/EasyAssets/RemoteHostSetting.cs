/*
 * Reads update.txt from local assets as an EasyConfig and points RemoteHost.assets at the host
 * value of its AssetsServer section, finishing in one step.
 */
using System.Text;
using System.Collections;
using EasyAssets;

namespace EasyAssets
{
	public class RemoteHostSetting : UpdateTaskClassic
	{
		protected override IEnumerator OnTask()
		{
			EasyConfig config = EasyConfig.Parser.ParseDoc(LocalIO.assets.GetFile("update.txt"));
			RemoteHost.assets = new RemoteHost(config["AssetsServer"].GetString("host"));
			yield break;
		}
	}
}
