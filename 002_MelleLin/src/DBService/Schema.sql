-- The school server's database (SQLite, through the SqlClient stand-in in stubs/): one table per
-- TableName in DBService, with the columns the code reads and writes. Dates are text, as the code
-- writes them. The server creates its database file from this when the file is missing.
CREATE TABLE X_User (UserID INTEGER PRIMARY KEY, Password TEXT, State INTEGER, IpPort TEXT, RegTime TEXT,
	TrueName TEXT, UserName TEXT, Sex TEXT, Birthday TEXT, EMail TEXT, QQ TEXT, Tel TEXT, Address TEXT,
	Note TEXT, HeaderImage TEXT, StudyLevel TEXT, Coins INTEGER);
CREATE TABLE X_UserIDGenInfo (UserIDCreatedLastTime INTEGER);
INSERT INTO X_UserIDGenInfo (UserIDCreatedLastTime) VALUES (0);
CREATE TABLE X_CoupleRelation (UserID INTEGER, RUserID INTEGER, RelationType INTEGER);
CREATE TABLE X_Class (ClassroomID INTEGER, UserID INTEGER);
CREATE TABLE X_Classroom (ClassroomId INTEGER PRIMARY KEY, ClassroomName TEXT, CatalogBigId INTEGER,
	CatalogSmallId INTEGER, Creator INTEGER, Introduction TEXT, SuitableTargets TEXT, Teachers TEXT,
	ChargesType INTEGER, Costs REAL, Textbooks TEXT, BookCosts INTEGER, StartDate TEXT, EndDate TEXT, Tel TEXT,
	OnlineConsultation TEXT, State TEXT, TeachStudyState TEXT, SeatCount INTEGER, SignUpCount INTEGER,
	CourseID INTEGER, InstitudeId INTEGER, Province TEXT, MicStates TEXT, CameraStates TEXT,
	WhiteboardStates TEXT, AudioChannels TEXT, Members TEXT);
CREATE TABLE X_Course (CourseID INTEGER PRIMARY KEY, UserID INTEGER, Name TEXT, Type INTEGER, BigClassID INTEGER,
	SmallClassID INTEGER, OpenTime TEXT, OpenLength INTEGER, Price INTEGER, Introduction TEXT, ClickCount INTEGER,
	ClassroomId INTEGER, Teachers TEXT, State TEXT, CoursewareURL TEXT);
CREATE TABLE X_Institude (InstitudeId INTEGER PRIMARY KEY, InstitudeName TEXT, CatalogBigId INTEGER,
	CatalogSmallId INTEGER, Creator INTEGER, Introduction TEXT, SuitableTargets TEXT, Teachers TEXT, Tel TEXT,
	OnlineConsultation TEXT);
CREATE TABLE X_CourseBigClass (CourseBigClassID INTEGER PRIMARY KEY, BigClassName TEXT);
CREATE TABLE X_CourseSmallClass (CourseSmallClassID INTEGER PRIMARY KEY, SmallClassName TEXT, BigClassID INTEGER);
CREATE TABLE X_LeaveWord (ID INTEGER PRIMARY KEY, MsgFrom INTEGER, MsgTo INTEGER, MsgContent TEXT);
CREATE TABLE KnowledgePoint (KnowledgePointID INTEGER PRIMARY KEY, Grade TEXT, Subject TEXT, Chapter TEXT, Point TEXT);
CREATE TABLE T_Sms (SmsType TEXT, SmsContent TEXT);
