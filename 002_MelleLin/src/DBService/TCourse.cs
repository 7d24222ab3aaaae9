/*
 * Maps Course objects to and from rows of the X_Course table through the Insert, Update, Delete
 * and Select string builders, with one static string per column name. The writers copy each Course
 * field into a builder call and run it. The readers select every column and rebuild Course objects
 * through CourseInfoFromDataRow, so a new column has to be added to the insert, the update and
 * that reader together. List-valued fields (teachers and courseware URLs) are flattened into one
 * string column with ConvertEx.ToString on the way in, and split back with ConvertEx list parsers
 * on the way out. SearchCourse filters in memory on top of GetAllCoursesDetails.
 */
namespace MelleLin.DBService
{
    using MelleLin.Data;
    using MelleLin.Misc;
    using System;
    using System.Collections.Generic;
    using System.Data;

    public static class TCourse
    {
        /// <summary>
        /// Table and column names used verbatim by the builders; the remaining column names are
        /// declared below the row reader.
        /// </summary>
        public static readonly string TableName = "X_Course";
        public static readonly string c_BigClassID = "BigClassID";
        public static readonly string c_SmallClassID = "SmallClassID";
        public static readonly string c_Introduction = "Introduction";
        public static readonly string c_OpenLength = "OpenLength";
        public static readonly string c_OpenTime = "OpenTime";
        public static readonly string c_Price = "Price";

        /// <summary>
        /// Inserts one course and returns whatever the insert builder's Run returns, which
        /// AddCourse(List) treats as the new course ID when it is positive. info.CourseID is not
        /// written.
        /// </summary>
        public static long AddCourse(Course info)
        {
            InsertStringBuilder builder = new InsertStringBuilder {
                TableName = TableName
            };
            builder.VALUE_ADD(c_UserID, info.CreatorID);
            builder.VALUE_ADD(c_Name, info.Name);
            builder.VALUE_ADD(c_CourseType, (int) info.CourseType);
            builder.VALUE_ADD(c_BigClassID, info.BigClassID);
            builder.VALUE_ADD(c_SmallClassID, info.SmallClassID);
            builder.VALUE_ADD(c_OpenTime, info.OpenTime);
            builder.VALUE_ADD(c_OpenLength, info.OpenLength);
            builder.VALUE_ADD(c_Price, info.Price);
            builder.VALUE_ADD(c_Introduction, info.Introduction);
            // A new course always starts with a click count of zero, whatever info.ClickCount
            // holds.
            builder.VALUE_ADD(c_ClickCount, 0);
            builder.VALUE_ADD(c_ClassroomId, info.ClassroomId);
            // Stored as one string; CourseInfoFromDataRow reads it back with ConvertEx.ToLongList.
            builder.VALUE_ADD(c_Teachers, ConvertEx.ToString(info.Teachers));
            builder.VALUE_ADD(c_State, info.State);
            builder.VALUE_ADD(c_CoursewareURL, ConvertEx.ToString(info.CousewareURLs));
            return builder.Run();
        }

        /// <summary>
        /// Inserts the courses one at a time in list order and keeps only IDs above zero. An insert
        /// that returns zero or less therefore shortens the result, and positions in the returned
        /// list stop matching positions in courses. An empty input gives an empty list.
        /// </summary>
        public static List<long> AddCourse(List<Course> courses)
        {
            List<long> list = new List<long>();
            foreach (Course course in courses)
            {
                long courseID = AddCourse(course);
                if (courseID > 0L)
                {
                    list.Add(courseID);
                }
            }
            return list;
        }

        public static void ClearTable()
        {
        }

        /// <summary>
        /// Issues a separate delete per course ID, in list order. The Run results are not read, and
        /// the method returns true once the loop ends, including for an empty list.
        /// </summary>
        public static bool DestroyCourses(List<long> coursesIDs)
        {
            foreach (long courseID in coursesIDs)
            {
                DeleteStringBuilder builder = new DeleteStringBuilder {
                    TableName = TableName
                };
                builder.WHERE_ADD(c_CourseID, courseID);
                builder.Run();
            }
            return true;
        }

        /// <summary>
        /// Runs one delete per classroom ID, removing every course row whose ClassroomId equals
        /// that ID.
        /// </summary>
        public static void DestroyCoursesOfClassroom(List<long> classroomIDs)
        {
            foreach (long classroomID in classroomIDs)
            {
                DeleteStringBuilder builder = new DeleteStringBuilder {
                    TableName = TableName
                };
                builder.WHERE_ADD(c_ClassroomId, classroomID);
                builder.Run();
            }
        }

        /// <summary>
        /// Loads the whole table into a dictionary keyed by CourseID; Dictionary.Add throws
        /// ArgumentException if two rows share a CourseID.
        /// </summary>
        public static Dictionary<long, Course> GetAllCoursesDetails()
        {
            Dictionary<long, Course> dictionary = new Dictionary<long, Course>();
            SelectStringBuilder builder = new SelectStringBuilder {
                TableName = TableName
            };
            builder.SELECT_ADD("*");
            DataTable table = builder.Run();
            foreach (DataRow row in table.Rows)
            {
                Course course = CourseInfoFromDataRow(row);
                if (course != null)
                {
                    dictionary.Add(course.CourseID, course);
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Returns the first returned row matching courseID, or null when no row matches.
        /// </summary>
        public static Course GetCourseDetails(long courseID)
        {
            SelectStringBuilder builder = new SelectStringBuilder {
                TableName = TableName
            };
            builder.SELECT_ADD("*");
            builder.WHERE_ADD(c_CourseID, courseID);
            DataTable table = builder.Run();
            if (table.Rows.Count > 0)
            {
                return CourseInfoFromDataRow(table.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// Returns every course of one classroom in the order the rows come back; no matching rows
        /// gives an empty list.
        /// </summary>
        public static List<Course> GetCourseTableOfClassroom(long classroomID)
        {
            List<Course> list = new List<Course>();
            SelectStringBuilder builder = new SelectStringBuilder {
                TableName = TableName
            };
            builder.SELECT_ADD("*");
            builder.WHERE_ADD(c_ClassroomId, classroomID);
            DataTable table = builder.Run();
            foreach (DataRow row in table.Rows)
            {
                Course course = CourseInfoFromDataRow(row);
                if (course != null)
                {
                    list.Add(course);
                }
            }
            return list;
        }

        /// <summary>
        /// Overwrites every mapped column of the row whose CourseID equals info.CourseID, including
        /// ClickCount, and returns true only when Run returns a positive value.
        /// </summary>
        public static bool ModifyCourse(Course info)
        {
            UpdateStringBuilder builder = new UpdateStringBuilder {
                TableName = TableName
            };
            builder.VALUE_ADD(c_UserID, info.CreatorID);
            builder.VALUE_ADD(c_Name, info.Name);
            builder.VALUE_ADD(c_CourseType, (int) info.CourseType);
            builder.VALUE_ADD(c_BigClassID, info.BigClassID);
            builder.VALUE_ADD(c_SmallClassID, info.SmallClassID);
            builder.VALUE_ADD(c_OpenTime, info.OpenTime);
            builder.VALUE_ADD(c_OpenLength, info.OpenLength);
            builder.VALUE_ADD(c_Price, info.Price);
            builder.VALUE_ADD(c_Introduction, info.Introduction);
            builder.VALUE_ADD(c_ClickCount, info.ClickCount);
            builder.VALUE_ADD(c_ClassroomId, info.ClassroomId);
            builder.VALUE_ADD(c_Teachers, ConvertEx.ToString(info.Teachers));
            builder.VALUE_ADD(c_State, info.State);
            builder.VALUE_ADD(c_CoursewareURL, ConvertEx.ToString(info.CousewareURLs));
            builder.WHERE_ADD(c_CourseID, info.CourseID);
            return (builder.Run() > 0);
        }

        /// <summary>
        /// Rebuilds a Course from one row; the classroom argument 0 given to the constructor is
        /// replaced by the ClassroomId column in the initializer. ClickCount goes through
        /// Convert.ToInt32, which throws InvalidCastException on DBNull, so that column needs a
        /// value. Convert.ToString turns DBNull into an empty string.
        /// </summary>
        private static Course CourseInfoFromDataRow(DataRow r)
        {
            return new Course(0L) {
                CourseID = ConvertEx.ToLong(r[c_CourseID]),
                CreatorID = ConvertEx.ToLong(r[c_UserID]),
                Name = Convert.ToString(r[c_Name]),
                CourseType = (CourseType) ConvertEx.ToInt(r[c_CourseType]),
                BigClassID = ConvertEx.ToLong(r[c_BigClassID]),
                SmallClassID = ConvertEx.ToLong(r[c_SmallClassID]),
                OpenTime = ConvertEx.ToDateTime(r[c_OpenTime], DateTime.Now),
                OpenLength = ConvertEx.ToInt(r[c_OpenLength]),
                Price = ConvertEx.ToInt(r[c_Price]),
                Introduction = Convert.ToString(r[c_Introduction]),
                ClickCount = Convert.ToInt32(r[c_ClickCount]),
                ClassroomId = ConvertEx.ToLong(r[c_ClassroomId]),
                Teachers = ConvertEx.ToLongList(Convert.ToString(r[c_Teachers])),
                State = ConvertEx.ToChar(r[c_State]),
                CousewareURLs = ConvertEx.ToStringList(r[c_CoursewareURL].ToString())
            };
        }

        /// <summary>
        /// Shared by the writers and CourseInfoFromDataRow; c_CourseType maps to a column named
        /// Type, not CourseType.
        /// </summary>
        public static readonly string c_ClassroomId = "ClassroomId";
        public static readonly string c_ClickCount = "ClickCount";
        public static readonly string c_CourseID = "CourseID";
        public static readonly string c_CourseType = "Type";
        public static readonly string c_CoursewareURL = "CoursewareURL";
        public static readonly string c_Name = "Name";
        public static readonly string c_State = "State";
        public static readonly string c_Teachers = "Teachers";
        public static readonly string c_UserID = "UserID";

        /// <summary>
        /// Loads every course and keeps those whose MatchKeyword(string[]) is true, meaning each
        /// keyword occurs case-sensitively in the course's date-and-name text. An empty keyword
        /// list keeps all courses. Result order follows dictionary enumeration.
        /// </summary>
        public static List<Course> SearchCourse(List<string> keywords)
        {
            List<Course> list = new List<Course>();
            Dictionary<long, Course> allCoursesDetails = GetAllCoursesDetails();
            foreach (long courseID in allCoursesDetails.Keys)
            {
                if (allCoursesDetails[courseID].MatchKeyword(keywords.ToArray()))
                {
                    list.Add(allCoursesDetails[courseID]);
                }
            }
            return list;
        }
    }
}
