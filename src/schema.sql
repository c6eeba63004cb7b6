create table if not exists rewardpointbaseon (
  BaseOnID int primary key,
  Description varchar(100) not null
);
insert ignore into rewardpointbaseon values (1, 'Bill total'), (2, 'Product'), (3, 'Product group');

create table if not exists rewardpointsetting (
  RewardSettingID int primary key,
  RewardName varchar(100) not null,
  StartPointTime date not null,
  EndPointTime date null,
  Activated tinyint not null,
  CalculatePrice decimal(10,2) not null,
  PerPoint decimal(10,2) not null,
  StartPriceForCalculatePoint decimal(10,2) not null,
  IsPointRoundingUp tinyint not null,
  PointBaseOn int not null,
  CalculateIncludeServiceCharge tinyint not null,
  Description varchar(255) null,
  UpdateBy int not null,
  UpdateDate datetime not null,
  Deleted tinyint not null
);
