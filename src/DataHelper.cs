/*
 * Keeps a single PlayerData record as a binary file under the persistent data path and caches the
 * last object read or written, so GetPlayerData reads the disk only on its first call. Create and
 * Save both overwrite the file and replace the cache. GetPlayerData hands out the cached instance
 * itself, so edits made by one caller are visible to others before they are saved.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class DataHelper
{
    private static readonly string DATA_KEY = Application.persistentDataPath + "/Data.dat"; //用户存档所在路径
    private static PlayerData LocalPlayerData = null;
    /// <summary>
    /// 建立新玩家数据
    /// </summary>
    public static PlayerData CreateNewPlayerData()
    {
        // The opacity defaults come from the trap and grid types. Any existing save file is
        // overwritten.
        var data = new PlayerData() { CurrentLevel = 1, OpenedLevels = 1, TutorialLevel = 1, FadeEffect = true,AdsStop=false,ShowTutorial=true,Sounds=true,TrapOpacity=TrapManager.Orginal_Opacity,GridOpacity=Grid.Orginal_Opacity };
        File.WriteAllBytes(DATA_KEY, BinatySerialization.SerializeByte(data));
        LocalPlayerData = data;
        return LocalPlayerData;
    }

    /// <summary>
    /// 如果玩家数据存在，则返回true,否则返回false
    /// </summary>
    public static bool IsPlayerDataExist()
    {
        if (File.Exists(DATA_KEY))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 保存玩家数据
    /// </summary>
    public static void SavePlayerData(PlayerData data)
    {
        File.WriteAllBytes(DATA_KEY, BinatySerialization.SerializeByte(data));
        LocalPlayerData = data;
    }

    /// <summary>
    /// 获取玩家数据
    /// </summary>
    public static PlayerData GetPlayerData()
    {
        // File existence is checked before the cache, so after DeletePlayerData this returns null
        // even though the cached object is still held.
        if (IsPlayerDataExist())
        {
            if (LocalPlayerData == null)
            {
                LocalPlayerData = BinatySerialization.DeserializeToObject(File.ReadAllBytes(DATA_KEY));
            }
            return LocalPlayerData;
        }
        return null;
    }

    /// <summary>
    /// 删除玩家数据
    /// </summary>
    public static void DeletePlayerData()
    {
        File.Delete(DATA_KEY);
    }
}
//第一次运行游戏的时候， 调用这个CreateNewPlayerData方法。
//保存数据的时候，调用SavePlayerData方法
//加载数据的时候，调用GetPlayerData方法
//玩家数据类
[System.Serializable]
public class PlayerData
{
    public int CurrentLevel { get; set; }
    public int OpenedLevels { get; set; }
    public int TutorialLevel { get; set; }
   
    public bool AdsStop { get; set; }

    public bool ShowTutorial { get; set; }

    public bool Sounds { get; set; }

    public bool FadeEffect { get; set; }
    public float GridOpacity { get; set; }
    public float TrapOpacity { get; set; }
}
