-- Database of the site (SQLite, standing in for the Access 2003 file): one table per DAL class,
-- one column per model property. The build makes App_Data/backend.db from this script.

CREATE TABLE Abouts (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    AboutContentCN MEMO,
    AboutContentUS MEMO,
    AboutIndex VARCHAR(50),
    AboutNameCN VARCHAR(50),
    AboutNameUS VARCHAR(50),
    AddTime DATETIME DEFAULT (datetime('now', 'localtime')),
    ClickNumber INT DEFAULT 0,
    OrderSort INT DEFAULT 0,
    Source VARCHAR(50),
    UpdateTime DATETIME,
    ViewFlag YESNO DEFAULT 0
);

CREATE TABLE Admins (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    AddTime DATETIME DEFAULT (datetime('now', 'localtime')),
    AdminName VARCHAR(50),
    AdminPurview VARCHAR(50),
    AdminPwd VARCHAR(100),
    Explain VARCHAR(50),
    LastLoginIP VARCHAR(50),
    LastLoginTime DATETIME,
    UserName VARCHAR(50),
    Working YESNO DEFAULT 0
);

CREATE TABLE Classify (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    ClassId VARCHAR(50),
    ClassList VARCHAR(50),
    ClassNameCN VARCHAR(50),
    ClassNameUS VARCHAR(50),
    ClassPre VARCHAR(50),
    ClassTj INT DEFAULT 0,
    OrderSort INT DEFAULT 0,
    Working YESNO DEFAULT 0
);

CREATE TABLE Flash (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    DescriptionCN VARCHAR(250),
    DescriptionUS VARCHAR(250),
    LinkUrl VARCHAR(100),
    MaxPic VARCHAR(100)
);

CREATE TABLE Jobs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    AddTime DATETIME DEFAULT (datetime('now', 'localtime')),
    DescriptionCN VARCHAR(255),
    DescriptionUS VARCHAR(255),
    EducationCN VARCHAR(255),
    EducationUS VARCHAR(255),
    JobNameCN VARCHAR(50),
    JobNameUS VARCHAR(50),
    Numbers VARCHAR(50),
    OrderSort INT DEFAULT 0,
    RequireCN MEMO,
    RequireUS MEMO,
    TypeCN VARCHAR(255),
    TypeUS VARCHAR(255),
    WorkExperienceCN VARCHAR(255),
    WorkExperienceUS VARCHAR(255)
);

CREATE TABLE Links (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    AddTime DATETIME DEFAULT (datetime('now', 'localtime')),
    LinkType INT DEFAULT 0,
    OrderSort INT DEFAULT 0,
    Remark VARCHAR(255),
    SiteNameCN VARCHAR(100),
    SiteNameUS VARCHAR(100),
    SiteUrl VARCHAR(100),
    ViewFlag YESNO DEFAULT 0
);

CREATE TABLE MemGroup (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    AddTime DATETIME DEFAULT (datetime('now', 'localtime')),
    Explain VARCHAR(255),
    GroupID VARCHAR(18),
    GroupName VARCHAR(50)
);

CREATE TABLE Members (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Address VARCHAR(100),
    AddTime DATETIME DEFAULT (datetime('now', 'localtime')),
    Answer VARCHAR(100),
    Company VARCHAR(100),
    Email VARCHAR(50),
    Fax VARCHAR(50),
    GroupID VARCHAR(18),
    HomePage VARCHAR(50),
    LastLoginIP VARCHAR(15),
    LastLoginTime DATETIME,
    LoginTimes INT DEFAULT 0,
    MemName VARCHAR(50),
    Mobile VARCHAR(50),
    Pwd VARCHAR(16),
    Question VARCHAR(100),
    RealName VARCHAR(50),
    Sex VARCHAR(4),
    Telephone VARCHAR(50),
    Working YESNO DEFAULT 0,
    ZipCode VARCHAR(20)
);

CREATE TABLE Message (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Address VARCHAR(255),
    AddTime DATETIME DEFAULT (datetime('now', 'localtime')),
    Company VARCHAR(200),
    Content MEMO,
    Email VARCHAR(50),
    Mobile VARCHAR(50),
    Reply MEMO,
    ReplyTime DATETIME,
    Types VARCHAR(50),
    UserName VARCHAR(50)
);

CREATE TABLE News (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    AddTime DATETIME DEFAULT (datetime('now', 'localtime')),
    ClickNumber INT DEFAULT 0,
    ContentCN MEMO,
    ContentUS MEMO,
    GroupID VARCHAR(50),
    IntroductionCN VARCHAR(250),
    IntroductionUS VARCHAR(50),
    IsHot YESNO DEFAULT 0,
    MaxPic VARCHAR(50),
    MinPic VARCHAR(50),
    NewsNameCN VARCHAR(100),
    NewsNameUS VARCHAR(100),
    NewsType INT DEFAULT 0,
    OrderSort INT DEFAULT 0,
    Source INT DEFAULT 0,
    ViewFlag YESNO DEFAULT 0
);

CREATE TABLE Orders (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Address VARCHAR(100),
    AddTime DATETIME DEFAULT (datetime('now', 'localtime')),
    Company VARCHAR(100),
    Content MEMO,
    Email VARCHAR(50),
    Fax VARCHAR(50),
    Linkman VARCHAR(50),
    MemID INT DEFAULT 0,
    Mobile VARCHAR(50),
    Number VARCHAR(50),
    ProductNo VARCHAR(50),
    Remark MEMO,
    ReplyContent MEMO,
    ReplyTime DATETIME,
    Sex VARCHAR(4),
    Telephone VARCHAR(50),
    ZipCode VARCHAR(20)
);

CREATE TABLE Products (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    AddTime DATETIME DEFAULT (datetime('now', 'localtime')),
    ClassId VARCHAR(50),
    ClickNumber INT DEFAULT 0,
    ContentCN MEMO,
    ContentUS MEMO,
    GroupID VARCHAR(18),
    IsHot YESNO DEFAULT 0,
    IsNew YESNO DEFAULT 0,
    MakerCN VARCHAR(200),
    MakerUS VARCHAR(200),
    MaxPic VARCHAR(120),
    MinPic VARCHAR(120),
    OrderSort INT DEFAULT 0,
    PriceCN VARCHAR(50),
    PriceUS VARCHAR(50),
    ProductModelCN VARCHAR(100),
    ProductModelUS VARCHAR(100),
    ProductNameCN VARCHAR(100),
    ProductNameUS VARCHAR(100),
    ProductNo VARCHAR(100),
    ViewFlag YESNO DEFAULT 0
);

CREATE TABLE SiteInfos (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    AddressCN VARCHAR(50),
    AddressUS VARCHAR(50),
    CheckMessages YESNO DEFAULT 0,
    CompanyNameCN VARCHAR(50),
    CompanyNameUS VARCHAR(50),
    Email VARCHAR(50),
    Fax VARCHAR(50),
    IcpNumber VARCHAR(50),
    SiteDescriptionCN MEMO,
    SiteDescriptionUS MEMO,
    SiteKeyCN VARCHAR(50),
    SiteKeyUS VARCHAR(50),
    SiteTitleCN VARCHAR(50),
    SiteTitleUS VARCHAR(50),
    SiteUrl VARCHAR(50),
    SystemSN VARCHAR(50),
    Telephone VARCHAR(50),
    ViewFlagCN YESNO DEFAULT 0,
    ViewFlagUS YESNO DEFAULT 0,
    ZipCode VARCHAR(50)
);

CREATE TABLE Types (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    AddTime DATETIME DEFAULT (datetime('now', 'localtime')),
    Belong INT DEFAULT 0,
    OrderSort INT DEFAULT 0,
    TypeDescriptionCN VARCHAR(200),
    TypeDescriptionUS VARCHAR(200),
    TypeNameCN VARCHAR(50),
    TypeNameUS VARCHAR(50),
    UpdateTime DATETIME,
    ViewFlag YESNO DEFAULT 0
);

-- the administrator (account admin, password admin888) and the site settings row
INSERT INTO Admins (UserName, AdminName, AdminPwd, AdminPurview, Working) VALUES ('管理员', 'admin', '469E80D32C0559F8', '0,1,2,3,4', 1);
INSERT INTO SiteInfos (SiteTitleCN, SiteTitleUS, CompanyNameCN, CompanyNameUS, SystemSN) VALUES ('网站', 'Web Site', '公司', 'Company', '');
