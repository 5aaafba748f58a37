/*
 * Plain data holder for one employee's ID, first and last name and title.
 */
using System;

namespace Sample3
{
	class Employee
	{
		private int p_EmployeeID;
		public int EmployeeID
		{
			get
			{
				return this.p_EmployeeID;
			}
			set
			{
				this.p_EmployeeID = value;
			}
		}
		
		public String LastName;
		public String FirstName;
		public String Title;
	}
}
