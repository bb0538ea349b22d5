// Small working replacement for the AMConfigsParser build-configuration kit: reads the build's JSON
// config (Resources/AMBuildConfig.json) with System.Text.Json.
using System.Text.Json;
using UnityEngine;

namespace AMConfigsParser
{
	public class AMBuildParams
	{
		public string innerID { get; set; }
	}

	public static class AMParseJsonConfig
	{
		public static AMBuildParams GetAMBuildParams ()
		{
			return JsonSerializer.Deserialize<AMBuildParams> (Resources.Load<TextAsset> ("AMBuildConfig").text);
		}
	}
}
