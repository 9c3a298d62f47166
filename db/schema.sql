-- The hospital registration page's tables and lookup rows (SQL Server; the stand-in in
-- stubs/SqlServer runs it too).
create table tblCountry (Count_id int primary key, Country nvarchar(50) not null);
create table tblState (State_id int primary key, State_nm nvarchar(50) not null, Count_id int not null);
create table tblDistrict (Dist_id int primary key, Dist_nm nvarchar(50) not null, Count_id int not null, State_id int, status char(1) not null);
create table administrator (hid int primary key, username nvarchar(50) not null unique, password nvarchar(200) not null, email nvarchar(100), start_date datetime);
create table hospital (hid int primary key, hname nvarchar(100), address nvarchar(300), country nvarchar(50), state nvarchar(50), district nvarchar(50),
    landmark nvarchar(200), website nvarchar(100), aboutus nvarchar(1000), contact_person nvarchar(100), contact_no nvarchar(50),
    customer_support nvarchar(50), mediclaim nvarchar(200), currency_mode nvarchar(10), ambulance int, blood int, ayur_status char(1));
create table HosptblFlowInformation (Hid int not null, Status int not null);
-- country_id, state_id and district_id hold the lists' selected values, which can be "No State".
create table landmark (hid int not null, country_id nvarchar(20), state_id nvarchar(20), district_id nvarchar(20), land nvarchar(200),
    distance float, address nvarchar(300), phone nvarchar(50), hname nvarchar(100), count_land char(1));

insert into tblCountry (Count_id, Country) values (1, 'India'), (2, 'Nepal'), (3, 'Singapore');
insert into tblState (State_id, State_nm, Count_id) values (1, 'Kerala', 1), (2, 'Tamil Nadu', 1), (3, 'Bagmati', 2), (4, 'Gandaki', 2);
insert into tblDistrict (Dist_id, Dist_nm, Count_id, State_id, status) values
    (1, 'Ernakulam', 1, 1, '1'), (2, 'Thrissur', 1, 1, '1'), (3, 'Idukki', 1, 1, '0'),
    (4, 'Chennai', 1, 2, '1'), (5, 'Madurai', 1, 2, '1'),
    (6, 'Kathmandu', 2, 3, '1'), (7, 'Lalitpur', 2, 3, '1'),
    (8, 'Central', 3, null, '1'), (9, 'East', 3, null, '1');
