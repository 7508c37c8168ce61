/*
 * Holds configuration TextAssets in one public dictionary keyed by string.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfigData
{
    public Dictionary<string, TextAsset> map_config_dic = new Dictionary<string, TextAsset>();
}
