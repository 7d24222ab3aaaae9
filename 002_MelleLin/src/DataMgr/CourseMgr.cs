/*
 * Keeps courses in an in-memory dictionary keyed by CourseID, shared across the process; Set fills
 * it and Remove empties it, and nothing here touches the database. Setting a course whose ID is
 * already present replaces it, and Get returns null for unknown IDs.
 */
using System.Collections.Generic;
using MelleLin.Misc;
using MelleLin.Data;

namespace MelleLin.DataMgr
{
    /// <summary>
    /// 课程管理器
    /// </summary>
    public static class CourseMgr
    {
        private static Dictionary<long, Data.Course> _courses = new Dictionary<long, Course>();
        public static Course Get(long courseID)
        {
            if (_courses.ContainsKey(courseID))
                return _courses[courseID];
            else
                return null;
        }
        public static void Set(Course course)
        {
            _courses[course.CourseID] = course;
        }
        public static void Set(List<Course> courses)
        {
            foreach (Course course in courses)
                _courses[course.CourseID] = course;
        }
        
        /// <summary>
        /// Scans every stored course and collects those whose ClassroomId matches, in dictionary
        /// order; no match gives an empty table.
        /// </summary>
        public static CourseTable GetCourseTable(long classroomID)
        {
            var ret=new CourseTable();
            foreach (Course course in _courses.Values)
                if (course.ClassroomId == classroomID)
                    ret.Items.Add(course);
            return ret;
        }
        public static void Remove(List<long> courseIDs)
        {
            foreach (long courseID in courseIDs)
                _courses.Remove(courseID);
        }
    }
}
