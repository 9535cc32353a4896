create table YX_ProductClass (
    YX_ID int not null primary key,
    YX_ClassName nvarchar(50),
    YX_ParentID int default 0,
    YX_ParentPath nvarchar(500),
    YX_DePath int default 0,
    YX_RootID int default 0,
    YX_Child int default 0,
    YX_PrevID int default 0,
    YX_NextID int default 0,
    YX_OrderID int default 0,
    YX_KeysWord nvarchar(200),
    YX_ClassTxt nvarchar(200),
    ProC_Index int default 0,
    yx_Channel int default 0,
    yx_paientcsid int null
)
GO
create table YX_Product (
    YX_ID int identity(1,1) primary key,
    YX_ProductName nvarchar(100),
    YX_Class int,
    YX_BMa nvarchar(50),
    YX_KeysWords nvarchar(200),
    YX_TPrice int default 0,
    YX_Tj int default 0,
    YX_sptj int default 0,
    YX_Sm int default 0,
    YX_Display int default 0,
    YX_Spic nvarchar(200),
    YX_Bpic nvarchar(200),
    YX_ProCon ntext,
    YX_ProWeight int default 0,
    YX_ProDw nvarchar(20),
    YX_YnDs int default 0,
    zdname1 nvarchar(50), zdname2 nvarchar(50), zdname3 nvarchar(50), zdname4 nvarchar(50), zdname5 nvarchar(50),
    zdname6 nvarchar(50), zdname7 nvarchar(50), zdname8 nvarchar(50), zdname9 nvarchar(50), zdname10 nvarchar(50),
    zdvalue1 nvarchar(200), zdvalue2 nvarchar(200), zdvalue3 nvarchar(200), zdvalue4 nvarchar(200), zdvalue5 nvarchar(200),
    zdvalue6 nvarchar(200), zdvalue7 nvarchar(200), zdvalue8 nvarchar(200), zdvalue9 nvarchar(200), zdvalue10 nvarchar(200),
    YX_YnNum int default 0,
    YX_StarNum int default 0,
    YX_KcNum int default 0,
    YX_ProPrice float default 0,
    YX_ProDZ nvarchar(200),
    YX_JF int default 0,
    YX_PinPai int default 0,
    YX_Veri int default 0,
    yx_userid int default 0,
    yx_addtime datetime default getdate()
)
GO
create table yx_buyproduct (
    YX_ID int identity(1,1) primary key,
    YX_ProductName nvarchar(100),
    YX_Class int default 0,
    YX_PinPai int default 0,
    YX_Spic nvarchar(200),
    yx_userid int default 0,
    YX_Veri int default 0,
    yx_addtime datetime default getdate()
)
GO
create table YX_PinPai (
    YX_ID int identity(1,1) primary key,
    YX_PinPaiName nvarchar(50),
    YX_ClassID int,
    YX_pinpaipic nvarchar(200),
    YX_panpaitj int default 0,
    YX_panpaicontent nvarchar(200)
)
GO
create table YX_prosx (
    YX_ID int identity(1,1) primary key,
    YX_classid int,
    YX_parentid int default 0,
    YX_name nvarchar(50),
    yx_check int default 0
)
GO
create table yx_proskin (
    YX_id int identity(1,1) primary key,
    yx_skinname nvarchar(50),
    yx_skincontent ntext,
    YX_default int default 0
)
GO
create table YX_UserRank (
    YX_ID int identity(1,1) primary key,
    YX_Rankname nvarchar(50),
    YX_Zk int default 100
)
GO
create table YX_UserInfo (
    yx_userid int identity(1,1) primary key,
    yx_user nvarchar(50)
)
GO
create table YX_Product_ziduan (
    YX_ID int identity(1,1) primary key,
    zdname nvarchar(50),
    zd1 nvarchar(50), zd2 nvarchar(50), zd3 nvarchar(50), zd4 nvarchar(50), zd5 nvarchar(50),
    zd6 nvarchar(50), zd7 nvarchar(50), zd8 nvarchar(50), zd9 nvarchar(50), zd10 nvarchar(50)
)
GO
create table YX_WebInfo (
    YX_ID int identity(1,1) primary key,
    YX_ProSH int default 0
)
GO
create table yx_Channel (
    yx_id int identity(1,1) primary key,
    yx_ChannelName nvarchar(50),
    yx_ChannelMode int default 0
)
GO
insert into YX_UserRank (YX_Rankname, YX_Zk) values ('普通会员', 100);
insert into YX_UserRank (YX_Rankname, YX_Zk) values ('VIP会员', 90);
insert into YX_WebInfo (YX_ProSH) values (0);
insert into yx_Channel (yx_ChannelName, yx_ChannelMode) values ('数码频道', 2);
insert into yx_Channel (yx_ChannelName, yx_ChannelMode) values ('家居频道', 2);
insert into YX_Product_ziduan (zdname, zd1, zd2) values ('手机参数', '屏幕尺寸', '电池容量');
GO
create procedure Pro_deleteProclass @id int
as
update YX_ProductClass set YX_NextID=(select YX_NextID from YX_ProductClass where YX_ID=@id) where YX_NextID=@id;
update YX_ProductClass set YX_PrevID=(select YX_PrevID from YX_ProductClass where YX_ID=@id) where YX_PrevID=@id;
update YX_ProductClass set YX_Child=YX_Child-1 where YX_ID=(select YX_ParentID from YX_ProductClass where YX_ID=@id);
delete from YX_ProductClass where YX_ID=@id;
GO
