/*
 * Message types for course operations. There are request and result pairs for creating or
 * modifying a course, removing courses, and fetching a classroom's course table. Requests go to
 * Ipports.Server, while results go to a given endpoint. Each type has a sending constructor and a
 * constructor that rebuilds it from a received package after the base reads its part.
 * ToNetworkPackage appends the payload after the base output, so the write order must match the
 * read order.
 */
using System.Collections.Generic;
using MelleLin.Data;
using System.Net;

namespace MelleLin.Msgs
{
    /// <param name="Course">修改的课程信息</param>
    public class MCourse_CreateOrModify : Msg
    {
        public readonly Course Course;
        public MCourse_CreateOrModify(Course course)
            : base(MsgName.Course_CreateOrModify, Ipports.Server)
        {
            Course = course;
        }

        public MCourse_CreateOrModify(NetworkPackage package)
            : base(package)
        {
            // A Course is created with 0 and then filled entirely from the package.
            Course = new Course(0);
            Course.ReadFromNetworkPackage(package);
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            Course.WriteToNetworkPackage(package);
            return package;
        }
    }

    /// <param name="Course">修改的课程信息</param>
    public class MCourse_CreateOrModifyResult : Msg
    {
        public Course Course;
        /// <summary>
        /// The result is addressed to the endpoint passed in rather than the server.
        /// </summary>
        public MCourse_CreateOrModifyResult(Course course, IPEndPoint to)
            : base(MsgName.Course_CreateOrModifyResult, to)
        {
            Course = course;
        }

        public MCourse_CreateOrModifyResult(NetworkPackage package)
            : base(package)
        {
            Course = new Course(0);
            Course.ReadFromNetworkPackage(package);
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            Course.WriteToNetworkPackage(package);
            return package;
        }
    }

    /// <param name="CourseIDs">要删除的课程ID列表</param>
    public class MCourse_RemoveCourse : Msg
    {
        public List<long> CourseIDs;
        public MCourse_RemoveCourse(List<long> courseIDs)
            : base(MsgName.Course_RemoveCourse, Ipports.Server)
        {
            CourseIDs = courseIDs;
        }

        public MCourse_RemoveCourse(NetworkPackage package)
            : base(package)
        {
            // Reads the long list written by package.Write in ToNetworkPackage.
            CourseIDs = package.ReadLongList();
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.Write(CourseIDs);
            return package;
        }
    }

    /// <param name="CourseIDs">已删除的课程ID列表</param>
    public class MCourse_RemoveCourseResult : Msg
    {
        public List<long> CourseIDs;
        public MCourse_RemoveCourseResult(List<long> courseIDs, IPEndPoint to)
            : base(MsgName.Course_RemoveCourseResult, to)
        {
            CourseIDs = courseIDs;
        }

        public MCourse_RemoveCourseResult(NetworkPackage package)
            : base(package)
        {
            CourseIDs = package.ReadLongList();
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.Write(CourseIDs);
            return package;
        }
    }

    public class MCourse_GetCourseTable : Msg
    {
        public long ClassroomID;
        public MCourse_GetCourseTable(long classroomID)
            : base(MsgName.Course_GetCourseTable, Ipports.Server)
        {
            ClassroomID = classroomID;
        }

        public MCourse_GetCourseTable(NetworkPackage package)
            : base(package)
        {
            // Reads the single long that ToNetworkPackage writes with WriteLong.
            ClassroomID = package.ReadLong();
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.WriteLong(ClassroomID);
            return package;
        }
    }

    public class MCourse_GetCourseTableResult : Msg
    {
        public CourseTable CourseTable;
        public MCourse_GetCourseTableResult(CourseTable courseTable, IPEndPoint to)
            : base(MsgName.Course_GetCourseTableResult, to)
        {
            CourseTable = courseTable;
        }

        public MCourse_GetCourseTableResult(NetworkPackage package)
            : base(package)
        {
            // An empty table is created and then populated from the package.
            CourseTable = new CourseTable();
            CourseTable.ReadFromNetworkPackage(package);
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            CourseTable.WriteToNetworkPackage(package);
            return package;
        }
    }
}
