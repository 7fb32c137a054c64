CREATE TABLE ls_staff (staffid int PRIMARY KEY, staffname varchar(50));
