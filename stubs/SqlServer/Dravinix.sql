-- The example database of the SQL Server stand-in: the table that example/Sql.aspx pages.
create table Employees (Id int primary key, Name nvarchar(50), Salary float);
insert into Employees values
 (1, 'Zhang', 3200.5), (2, 'Wang', 4100), (3, 'Li', 2800), (4, 'Zhao', 5300), (5, 'Chen', 3900),
 (6, 'Liu', 4500), (7, 'Yang', 3100), (8, 'Huang', 6000), (9, 'Wu', 2700), (10, 'Zhou', 3600),
 (11, 'Xu', 4800), (12, 'Sun', 3300);
