/*
 * Runs Employee data through an ObjectSpace built from map.xml and a SQL Server connection, in
 * order: it inserts one employee, deletes every employee named Jamie (including that one), then
 * prints all remaining IDs.
 */
using System;
using System.Data.SqlClient;
using System.Data.ObjectSpaces;

namespace Sample3
{
	class ObjectSpacesDemo
	{
		[STAThread]
		static void Main(string[] args)
		{
			SqlConnection myConnection = new SqlConnection("server=localhost;uid=sa;pwd=YOUR_PASSWORD;database=Northwind");

			//default mapping option 사용
			ObjectSpace myOs = new ObjectSpace("map.xml", myConnection);
			
			//Employee Object의 Insert
			Employee myEmployee = new Employee();
			myEmployee.FirstName = "Jamie"; 
			myEmployee.LastName = "Parker";
			myEmployee.Title = "PM";
			// Tracking as New makes the next PersistChanges write an insert instead of an update.
			myOs.StartTracking(myEmployee, InitialState.New);
			myOs.PersistChanges(myEmployee);

			//Employee Object의 Delete
			ObjectSet myEmployeeSet = myOs.GetObjectSet(typeof(Employee), "FirstName='Jamie'");

			foreach (Employee employee in myEmployeeSet)
			{
				myOs.MarkForDeletion(employee);
			}

			// MarkForDeletion only queues deletions; this call writes them for the whole set.
			myOs.PersistChanges(myEmployeeSet);

			//Employee Object의 Select
			ObjectReader myReader = myOs.GetObjectReader(typeof(Employee), "");

			foreach (Employee employee in myReader)
			{
				Console.WriteLine(employee.EmployeeID);
			}

			myReader.Close();
		}
	}
}
