-- Stands in for SQL Server's Northwind sample database: the Employees table only, for SQLite.
CREATE TABLE Employees (
	EmployeeID INTEGER PRIMARY KEY AUTOINCREMENT,
	LastName NVARCHAR(20) NOT NULL,
	FirstName NVARCHAR(10) NOT NULL,
	Title NVARCHAR(30)
);
