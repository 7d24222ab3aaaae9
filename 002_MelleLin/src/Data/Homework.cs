/*
 * Plain homework record with no behaviour: ids for student, teacher and course, a title, file
 * details and paths, publish, submit and due dates, score, review and remark text, and deleted and
 * selected flags kept as strings. It is [Serializable], so BinaryFormatter can write it, and
 * renaming or retyping a field stops data written with the old layout from reading back.
 */
using System;

namespace MelleLin.Data
{
    /// <summary>
    /// 作业结构，自动生成，勿改
    /// </summary>
    [Serializable]
    public class Homework
    {
        /// <summary>
        /// Record id; like every field here it starts at its default (0, null or
        /// DateTime.MinValue), because nothing sets it on construction.
        /// </summary>
        public int WorkId;

        /// <summary>
        /// 所属学生的ID
        /// </summary>
        public int StudentId;
        /// <summary>
        /// 发布老师
        /// </summary>
        public int TeacherId;
        /// <summary>
        /// 作业名称
        /// </summary>
        public string Title;
        /// <summary>
    	/// 文件格式
    	/// </summary>
        public string FileType;
        /// <summary>
        /// 文件大小
        /// </summary>
        public decimal FileSize;
        /// <summary>
    	/// 发布路径
    	/// </summary>
        public string PublishedPath;
        /// <summary>
    	/// 作业上传路径
    	/// </summary>
        public string AchieveUpLoadPath;
        /// <summary>
    	/// 本地路径
    	/// </summary>
        public string LocalPath;
        /// <summary>
    	/// 发布时间
    	/// </summary>
        public DateTime PublishedDate;
        /// <summary>
    	/// 提交时间
    	/// </summary>
        public DateTime RequestAchiDate;
        /// <summary>
    	/// 应提交日期
    	/// </summary>
        public DateTime AchieveDate;
        /// <summary>
    	/// 成绩
    	/// </summary>
        public string Score;
        /// <summary>
    	/// 老师评语
    	/// </summary>
        public string Reviews;
        /// <summary>
    	/// 备注
    	/// </summary>
        public string Remarks;
        /// <summary>
    	/// 是否删除
    	/// </summary>
        public string Deleted;
        /// <summary>
    	/// 是否选中
    	/// </summary>
        public string Selected;
        /// <summary>
    	/// 课程
    	/// </summary>
        public int CourseID;
    }
}
