/*
 * Wraps one MySqlConnection and runs parameterised SQL through it, returning each result row as a
 * string array. Connect only builds the connection object. Each SendQuery opens it, runs one
 * command, reads all rows and closes it again, reusing the command and reader fields across calls.
 * UpdateWorkday calls SendQuery twice: first to check that a workday exists, then to mark it as
 * informed.
 */
using ElreRel.Clases;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Windows;
using Prirarix.Classes;

namespace ElreRel
{
    public class MySQL_Parser
    {
        public MainWindow mainWindow;
        private MySqlConnection databaseConnection;
        private MySqlCommand commandDatabase;
        private MySqlDataReader reader;
        public bool connected = false;

        string connectionString = "datasource=db.example;port=3306;username=prirarix_adm;password=<DB_PASSWORD>;database=prirarix;AllowZeroDateTime=True;";

        public MySQL_Parser (MainWindow mainWindow)
        {
            this.mainWindow = mainWindow;
            this.Connect();
        }

        public void Connect()
        {
            Utils.WriteLine("Conectando a la base de datos");
            this.databaseConnection = new MySqlConnection(this.connectionString);
            // The flag is set without opening anything, so an unreachable server only shows up
            // later as a failed SendQuery, which returns null.
            this.connected = true;
        }

        public void UpdateWorkday(Workday workday)
        {
            if (this.connected)
            {
                // SendQuery returns null when no row matches. That makes the null-conditional
                // Count null and the comparison false, so no UPDATE is sent for an unknown id.
                if (this.SendQuery("SELECT * FROM Workday WHERE idWorkday = @idWorkday", new MySqlParameter("@idWorkday", workday.idWorkday))?.Count > 0)
                    this.SendQuery("UPDATE Workday SET `informed` = 1 WHERE `idWorkday` = @idWorkday", new MySqlParameter("@idWorkday", workday.idWorkday));
            }
            else
            {
                // When not connected, this call only reconnects; the workday is not marked, and
                // the caller must call again.
                this.Connect();
            }            
        }

        public List<string[]> SendQuery(string query)
        {
            return this.SendQuery(query, new MySqlParameter[0]);
        }

        public List<string[]> SendQuery(string query, params MySqlParameter[] parameters)
        {
            try
            {
                this.commandDatabase = new MySqlCommand(query, this.databaseConnection);
                // A null array is accepted, as happens when null is passed explicitly as the
                // params argument.
                if (parameters != null)
                    this.commandDatabase.Parameters.AddRange(parameters);
                this.commandDatabase.CommandTimeout = 60;
                // Opening here assumes the previous call closed the connection, and each path
                // below does close it before returning.
                this.databaseConnection.Open();
                this.reader = this.commandDatabase.ExecuteReader();

                if (this.reader.HasRows)
                {
                    List<string[]> rows = new List<string[]>();                    

                    while (this.reader.Read())
                    {
                        // Results with fewer than 10 columns pass unchecked; wider rows are kept
                        // only when columns 8 and 9 hold valid dates, which drops zero dates let
                        // through by AllowZeroDateTime.
                        if(this.reader.FieldCount < 10 || (this.reader.GetMySqlDateTime(8).IsValidDateTime && this.reader.GetMySqlDateTime(9).IsValidDateTime))
                        {
                            string[] row = new string[this.reader.FieldCount];

                            for (int i = 0; i < this.reader.FieldCount; i++)
                            {
                                // SQL NULL columns stay null in the array, so callers must check
                                // each cell.
                                if (!this.reader.IsDBNull(i))
                                    row[i] = this.reader[i].ToString();
                            }
                            rows.Add(row);
                        }
                        
                    }
                    this.databaseConnection.Close();
                    return rows;
                }
                else if(this.reader.RecordsAffected > 0)
                {
                    this.databaseConnection.Close();
                    return null;
                }
                else
                {
                    this.databaseConnection.Close();
                    return null;
                }
            }
            catch(Exception e)
            {
                Utils.WriteLine("Error en la petición a la base de datos " + e.Message);
                if(this.databaseConnection != null)
                    this.databaseConnection.Close();

                return null;
            }
        }
    }
}
