namespace MelleLin.Data
{
    /// <summary>
    /// 课程性质/类型
    /// </summary>
    public enum CourseType
    {
        Unknown=0,
        /// <summary>
        /// 预约课
        /// </summary>
        Scheduled=1,
        /// <summary>
        /// 随时课
        /// </summary>
        Imediately = 2,
        /// <summary>
        /// 录播课
        /// </summary>
        Recorded=3,
    }
}
