/// <summary>
/// 玩家数据系统（金钱、道具……）的公共接口
/// </summary>
public interface I_System
{
    void LoadData();
    void SaveData();
}
