/*
 * Starts the SQL Server stub on seed data plus one extra employee, runs Sample3 twice against it
 * and then counts the INSERT and DELETE statements in the server's log.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests
{
    public class ObjectSpacesTests
    {
        [Fact]
        public void Sample3_inserts_and_deletes_Jamie_and_lists_the_rest()
        {
            const string Server = "stubs/SqlServer/bin/Debug/SqlServerStandIn.exe";
            string data = Path.Combine(Programs.NewFolder(), "data.sql");
            // The extra row is appended to a copy in a fresh folder, so the shipped data file
            // stays unchanged.
            File.WriteAllText(data, File.ReadAllText(Programs.Exe("stubs/SqlServer/northwind-data.sql"))
                + "\nINSERT INTO Employees (LastName, FirstName, Title) VALUES ('Doe', 'Jamie', 'Tester');\n");
            using (Programs programs = new Programs())
            {
                Programs.Run server = programs.Start(Server, "--load \"" + data + "\"");
                Assert.True(server.WaitFor("Listening"), server.Output);
                for (int run = 0; run < 2; run++)
                {
                    Programs.Run sample = programs.Call("001_Sample3/bin/Debug/Sample3.exe");
                    Assert.Equal(0, sample.Process.ExitCode);
                    // Each of the two runs must print the same two lines.
                    Assert.Equal("1\n2\n", sample.Output.Replace("\r", ""));
                }
                Assert.True(server.WaitFor("@key = 5", 5000), server.Output); // Doe is 3, the Parkers 4 and 5
                string log = server.Output;
                Assert.Equal(2, Regex.Matches(log, @"INSERT INTO Employees .*'Parker'.*'Jamie'.*'PM'").Count);
                Assert.Equal(3, Regex.Matches(log, "DELETE FROM Employees").Count);
            }
        }
    }
}
