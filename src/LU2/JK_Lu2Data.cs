namespace LU2
{
    /// <summary>
    /// Lu2Data 的 json 键名
    /// </summary>
    public enum JK_Lu2Data
    {
        difficult,
        length,
        unityLength,
        luType,
        variableName,
        prefabdatas,
        localscaleX,
        localscaleY,
        localscaleZ,
    }
}
