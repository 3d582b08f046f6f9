using System;
using System.Data.SqlTypes;
using System.Data.OleDb;
using System.Text;

namespace MdbManager
{
    public class MdbManager
    {
        /// <summary>
        /// 
        /// Contains information for establishing and maintaining a data connection to the data source.
        /// 
        /// </summary>
        private readonly string connectionString;
      
        /// <summary>
        /// Połączenie do bazy danych
        /// </summary>
        private OleDbConnection myconnection;
        private OleDbCommand command;
        private OleDbDataReader sqReader;


        /// <summary>
        /// 
        /// Inicjalizacja klasy do odczytu z plików bazy danych typu *.mdb
        /// 
        /// </summary>
        /// <param name="filepath">scieżka do pliku bazy danych</param>
        public MdbManager(string filepath)
        {
            // Persist Security Info=False keeps credentials out of the connection string once the
            // connection is open.
            connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filepath + ";Persist Security Info=False";
        }

        /// <summary>
        /// 
        /// Inicjalizacja klasy do odczytu z plików bazy danych typu *.mdb
        /// 
        /// </summary>
        /// <param name="filepath">scieżka do pliku bazy danych</param>
        /// <param name="password">hasło do bazy danych</param>
        public MdbManager(string filepath, string password)
        {
            connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filepath + ";Persist Security Info=False;Jet OLEDB:Database Password="+password;
        }

        /// <summary>    
        /// 
        /// Inicjalizacja połączenia z bazą danych odpowiedniego czytnika
        /// 
        /// </summary>
        /// <param name="sql"> 
        /// 
        ///         -wyrażenie SQL odpowiedzialne za wynik zawierający 
        ///         konkretny zestaw danych bazy.        
        /// 
        /// </param>
        public void SqReaderInit(string sql)
        {
            try
            {
                // The connection must be opened before the command executes, because ExecuteReader
                // requires an open connection.
                Close();
                myconnection = new OleDbConnection(connectionString);
                myconnection.Open(); 
                command = new OleDbCommand(sql, myconnection);
                // The reader keeps this connection busy until Close, so rows can only be read
                // while the connection stays open.
                sqReader = command.ExecuteReader();
            }                
            catch (Exception e)
            {
                myconnection?.Close();
                throw e;
            }
        }

        /// <summary>   
        /// 
        /// Odczytuje następny wynik zawarty w podanym poleceniu SQl
        /// 
        /// </summary>
        /// <returns>True, jeżeli odczytano kolejny wiersz.</returns>
        public Boolean ReadNextLine()
        {
            // Call SqReaderInit first. A new reader starts before the first row, so this must
            // return true before any Read* call. It returns false once the rows are exhausted.
            return sqReader.Read();
        }

        /// <summary>
        /// 
        /// 
        /// Odczytuje liczbe calkowita przypisana do pola o podanej nazwie
        /// 
        /// </summary>
        /// <param name="field"> nazwa odczytywanego pola </param>
        /// <returns>odczytaną liczbę</returns>
        public int ReadInt(String field)
        {
            // GetOrdinal throws if no column has this name. GetInt32 does no conversion, so the
            // column must hold a 32-bit integer, and a null value throws.
            return sqReader.GetInt32(sqReader.GetOrdinal(field));
        }

        /// <summary>
        /// 
        /// Odczytuje słowo przypisane do pola o podanej nazwie
        /// 
        /// </summary>
        /// <param name="field">nazwa odczytywanego pola</param>
        /// <returns>odczytane slowo</returns>
        public String ReadString(String field)
        {
            return sqReader.GetString(sqReader.GetOrdinal(field));
        }

        /// <summary>
        /// 
        /// 
        /// Odczytuje kod binarny przypisany do pola o podanej nazwie
        /// 
        /// </summary>
        /// <param name="field">nazwa odczytywanego pola</param>
        /// <returns>odczytany kod binarny</returns>
        public byte[] ReadByte(String field)
        {
            // The indexer returns an object, so a null field (DBNull) makes this cast throw
            // InvalidCastException.
            return (byte[])sqReader[field];
        }

        /// <summary>
        /// Odczytuje logiczna wartość przypisana do pola o podanej nazwie
        /// </summary>
        /// <param name="field">nazwa odczytywanego pola</param>
        /// <returns>odczytaną wartość logiczna</returns>
        public Boolean ReadBoolean(String field)
        {
            // Like ReadInt, this throws when the field is null or is not stored as a yes/no value.
            return sqReader.GetBoolean(sqReader.GetOrdinal(field));
        }
        /// <summary>
        /// 
        /// Zamknięcie połączenia z bazą danych oraz zwolnienie wszystkich zasobów
        /// 
        /// </summary>

        public void Close()
        {
            // The reader is closed first because it holds the connection in use. The connection is
            // closed last.
            sqReader?.Close();
            command?.Dispose();
            myconnection?.Close();
        }


    }
}
