-- Stands in for SQL Server's Northwind sample data: a few Employees rows; loading it again resets the table to them.
DELETE FROM Employees;
DELETE FROM sqlite_sequence WHERE name = 'Employees';
INSERT INTO Employees (EmployeeID, LastName, FirstName, Title) VALUES (1, 'Davolio', 'Nancy', 'Sales Representative');
INSERT INTO Employees (EmployeeID, LastName, FirstName, Title) VALUES (2, 'Fuller', 'Andrew', 'Vice President, Sales');
