namespace MelleLin.Data
{
    /// <summary>
    /// 搜索联系人的关键字名称(MSearchContact.SearchKeys的key)
    /// </summary>
    public static class SearchKeyword
    {
        public const string StudyLevel = "StudyLevel";
        public const string Sex = "Sex";
    }
}
