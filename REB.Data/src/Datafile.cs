/*
 * Loads REB's product datafile from an SQLite database into in-memory object lists. Datafile.Load
 * opens one connection and hands it to the static GetAll of each row class; each GetAll reads a
 * whole table with SELECT * and copies the columns, by name, into typed members.
 * Family_drilling_method.GetAll first reads the diameter, installation, bond resistance and
 * amplification factor tables, then hangs the matching rows under each method by its ID. Load then
 * attaches those methods to each family by Family_ID, and adds the Drilling_method rows they refer
 * to. Any failure during reading is rethrown as a FileFormatException, and the connection is
 * closed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Helper;

namespace REB.Data
{
    /// <summary>
    /// REB's product datafile: the product families with their drilling methods, diameters,
    /// installation data and bond values, the rebar grades and the help items.
    /// </summary>
    public class Datafile
    {
        /// <summary>
        /// Start as empty lists, so code that reads a Datafile before Load sees empty collections
        /// rather than null; Load replaces each list instead of appending to it.
        /// </summary>
        public List<Family> families = new List<Family>();
        public List<RebarType> rebarTypes = new List<RebarType>();
        public List<HelpItems> helpItems = new List<HelpItems>();
        /// <summary>
        /// Path of the SQLite file. It is read only by Load, so changing it before Load switches
        /// the file that gets loaded.
        /// </summary>
        public string filepath = "";

        /// <summary>
        /// Only stores the path; nothing is opened or read until Load is called.
        /// </summary>
        public Datafile(string path)
        {
            filepath = path;
        }

        /// <summary>
        /// Reads every table whole and joins the rows by their IDs. A file that is missing, is no
        /// SQLite database or lacks a table gives a FileFormatException.
        /// </summary>
        public void Load()
        {
            // Starts at 0 so the finally block has a value to pass even when getConnectionID
            // itself throws.
            int connection = 0;
            try
            {
                connection = HelperSQLite.getConnectionID(filepath);

                // These two lists must be read before the families, because the loop below links
                // each family to them by ID.
                List<Drilling_method> drillingMethods = Drilling_method.GetAll(connection);
                List<Family_drilling_method> familyDrillingMethods = Family_drilling_method.GetAll(connection);
                families = Family.GetAll(connection);
                foreach (Family family in families)
                {
                    // A family without rows here gets an empty list. A family_drilling_method row
                    // whose Family_ID matches no family ends up on no family.
                    family.family_drilling_methods = familyDrillingMethods.FindAll(x => x.Family_ID == family.ID);
                    // Scans the drilling_method table rather than the links, so each referenced
                    // method appears once, even if several links point to it, and in table order.
                    // Example: links to methods 3, 1, 3 give the methods with IDs 1 and 3, in the
                    // order of their rows in the table.
                    family.drilling_methods = drillingMethods.FindAll(x => family.family_drilling_methods.Exists(f => f.Drilling_method_ID == x.ID));
                }
                rebarTypes = RebarType.GetAll(connection);
                helpItems = HelpItems.GetAll(connection);
            }
            catch (Exception e)
            {
                // Every kind of failure, such as a missing table, missing column or wrong value
                // type, surfaces as this one exception type. Only the message is carried over.
                throw new FileFormatException(e.Message);
            }
            finally
            {
                // Runs after success and after failure alike, so the connection is released in
                // both cases.
                HelperSQLite.closeConnection(connection);
            }
        }
    }

    /// <summary>
    /// One row of the family table, the top of the datafile's tree. The two lists stay empty unless
    /// Datafile.Load fills them; GetAll sets only the scalar columns.
    /// </summary>
    public class Family
    {
        public List<Family_drilling_method> family_drilling_methods = new List<Family_drilling_method>();
        public List<Drilling_method> drilling_methods = new List<Drilling_method>();

        public int ID { get; set; }
        public string Name { get; set; }
        public string Approval { get; set; }
        public string Type { get; set; }
        public string Text { get; set; }
        public int ImgID { get; set; }
        public int Short_term_temp { get; set; }
        public int Long_term_temp { get; set; }
        public int PDFInstallID { get; set; }
        public int PdfID { get; set; }
        public int PdfApprovalID { get; set; }
        public int Sort { get; set; }

        /// <summary>
        /// Rows keep the table's order; Sort is read but nothing here orders by it.
        /// </summary>
        internal static List<Family> GetAll(int connection)
        {
            List<Family> families = new List<Family>();
            foreach (GenericSQLiteRow row in HelperSQLite.getSelection(connection, "SELECT * FROM family").rows)
            {
                families.Add(new Family
                {
                    ID = row.GetInt("ID"),
                    Name = row.GetString("Name"),
                    Approval = row.GetString("Approval"),
                    Type = row.GetString("Type"),
                    Text = row.GetString("Text"),
                    ImgID = row.GetInt("ImgID"),
                    Short_term_temp = row.GetInt("Short_term_temp"),
                    Long_term_temp = row.GetInt("Long_term_temp"),
                    PDFInstallID = row.GetInt("PDFInstallID"),
                    PdfID = row.GetInt("PdfID"),
                    PdfApprovalID = row.GetInt("PdfApprovalID"),
                    Sort = row.GetInt("Sort")
                });
            }
            return families;
        }
    }

    /// <summary>
    /// A drilling method; the minimum cover is cmin = a + b·lv ≥ c·diameter, "dmin" for the
    /// small and "dmaj" for the large diameters, with and without drilling aid.
    /// </summary>
    public class Drilling_method
    {
        public int ID { get; set; }
        public string Method { get; set; }
        public double diam_with { get; set; }
        public double diam_without { get; set; }
        public decimal cmin_a_with_dmin { get; set; }
        public decimal cmin_a_with_dmaj { get; set; }
        public decimal cmin_b_with_dmin { get; set; }
        public decimal cmin_b_with_dmaj { get; set; }
        public decimal cmin_c_with_dmin { get; set; }
        public decimal cmin_c_with_dmaj { get; set; }
        public decimal cmin_a_without_dmin { get; set; }
        public decimal cmin_a_without_dmaj { get; set; }
        public decimal cmin_b_without_dmin { get; set; }
        public decimal cmin_b_without_dmaj { get; set; }
        public decimal cmin_c_without_dmin { get; set; }
        public decimal cmin_c_without_dmaj { get; set; }

        /// <summary>
        /// Maps each column by its own name. The twelve cmin terms are read as decimal, and the two
        /// diameters as double.
        /// </summary>
        internal static List<Drilling_method> GetAll(int connection)
        {
            List<Drilling_method> methods = new List<Drilling_method>();
            foreach (GenericSQLiteRow row in HelperSQLite.getSelection(connection, "SELECT * FROM drilling_method").rows)
            {
                methods.Add(new Drilling_method
                {
                    ID = row.GetInt("ID"),
                    Method = row.GetString("Method"),
                    diam_with = row.GetDouble("diam_with"),
                    diam_without = row.GetDouble("diam_without"),
                    cmin_a_with_dmin = row.GetDecimal("cmin_a_with_dmin"),
                    cmin_a_with_dmaj = row.GetDecimal("cmin_a_with_dmaj"),
                    cmin_b_with_dmin = row.GetDecimal("cmin_b_with_dmin"),
                    cmin_b_with_dmaj = row.GetDecimal("cmin_b_with_dmaj"),
                    cmin_c_with_dmin = row.GetDecimal("cmin_c_with_dmin"),
                    cmin_c_with_dmaj = row.GetDecimal("cmin_c_with_dmaj"),
                    cmin_a_without_dmin = row.GetDecimal("cmin_a_without_dmin"),
                    cmin_a_without_dmaj = row.GetDecimal("cmin_a_without_dmaj"),
                    cmin_b_without_dmin = row.GetDecimal("cmin_b_without_dmin"),
                    cmin_b_without_dmaj = row.GetDecimal("cmin_b_without_dmaj"),
                    cmin_c_without_dmin = row.GetDecimal("cmin_c_without_dmin"),
                    cmin_c_without_dmaj = row.GetDecimal("cmin_c_without_dmaj")
                });
            }
            return methods;
        }
    }

    /// <summary>
    /// A drilling method of one family, with the diameters, installation data and bond values it
    /// offers.
    /// </summary>
    public class Family_drilling_method
    {
        public List<Drilling_method_diam> drilling_method_diam = new List<Drilling_method_diam>();
        public List<Installation_data> installation_data = new List<Installation_data>();
        public List<Ult_bond_resistance> ult_bond_resistances = new List<Ult_bond_resistance>();
        public List<Amplification_factor> amplification_factors = new List<Amplification_factor>();

        public int ID { get; set; }
        public int Family_ID { get; set; }
        public int Drilling_method_ID { get; set; }

        /// <summary>
        /// Reads each child table once and then filters in memory. Each FindAll below scans a full
        /// list, so the work grows with the number of methods times the number of child rows.
        /// </summary>
        internal static List<Family_drilling_method> GetAll(int connection)
        {
            List<Drilling_method_diam> diameters = Drilling_method_diam.GetAll(connection);
            List<Installation_data> installations = Installation_data.GetAll(connection);
            // The same generic reader serves both concrete-class tables; only the table name and
            // the element type differ.
            List<Ult_bond_resistance> resistances = ConcreteClassValues.GetAll<Ult_bond_resistance>(connection, "ult_bond_resistance");
            List<Amplification_factor> factors = ConcreteClassValues.GetAll<Amplification_factor>(connection, "amplification_factor");

            List<Family_drilling_method> methods = new List<Family_drilling_method>();
            foreach (GenericSQLiteRow row in HelperSQLite.getSelection(connection, "SELECT * FROM family_drilling_method").rows)
            {
                Family_drilling_method method = new Family_drilling_method
                {
                    ID = row.GetInt("ID"),
                    Family_ID = row.GetInt("Family_ID"),
                    Drilling_method_ID = row.GetInt("Drilling_method_ID")
                };
                // A method whose ID has no rows in a child table keeps an empty list there, never
                // null.
                method.drilling_method_diam = diameters.FindAll(x => x.Fam_drilling_ID == method.ID);
                // The installation_data column is spelled Fam_Drilling_ID, unlike the other child
                // tables, but it is matched against the same method ID.
                method.installation_data = installations.FindAll(x => x.Fam_Drilling_ID == method.ID);
                method.ult_bond_resistances = resistances.FindAll(x => x.Fam_drilling_ID == method.ID);
                method.amplification_factors = factors.FindAll(x => x.Fam_drilling_ID == method.ID);
                methods.Add(method);
            }
            return methods;
        }
    }

    /// <summary>
    /// One bar diameter offered by a family's drilling method. Its Fam_drilling_ID links it to
    /// Family_drilling_method.ID.
    /// </summary>
    public class Drilling_method_diam
    {
        public int ID { get; set; }
        public int Fam_drilling_ID { get; set; }
        public int diameter { get; set; }

        internal static List<Drilling_method_diam> GetAll(int connection)
        {
            return HelperSQLite.getSelection(connection, "SELECT * FROM drilling_method_diam").rows
                .Select(row => new Drilling_method_diam
                {
                    ID = row.GetInt("ID"),
                    Fam_drilling_ID = row.GetInt("Fam_drilling_ID"),
                    diameter = row.GetInt("diameter")
                }).ToList();
        }
    }

    /// <summary>
    /// Per rebar diameter of one family's drilling method: the maximum embedment depth and the
    /// brush and drill bit diameters. It is linked through Fam_Drilling_ID.
    /// </summary>
    public class Installation_data
    {
        public int ID { get; set; }
        public int Fam_Drilling_ID { get; set; }
        public int Rebar_diam { get; set; }
        public double Max_embed_depth { get; set; }
        public double Brush_diameter { get; set; }
        public double Drill_bit_diam { get; set; }

        internal static List<Installation_data> GetAll(int connection)
        {
            return HelperSQLite.getSelection(connection, "SELECT * FROM installation_data").rows
                .Select(row => new Installation_data
                {
                    ID = row.GetInt("ID"),
                    Fam_Drilling_ID = row.GetInt("Fam_Drilling_ID"),
                    Rebar_diam = row.GetInt("Rebar_diam"),
                    Max_embed_depth = row.GetDouble("Max_embed_depth"),
                    Brush_diameter = row.GetDouble("Brush_diameter"),
                    Drill_bit_diam = row.GetDouble("Drill_bit_diam")
                }).ToList();
        }
    }

    /// <summary>
    /// One value per concrete class for one bar diameter of a family's drilling method.
    /// </summary>
    public abstract class ConcreteClassValues
    {
        /// <summary>
        /// Fam_drilling_ID and Rebar_diam together locate a row. The nine C properties are the
        /// value for each concrete class, from C12/15 to C50/60.
        /// </summary>
        public int ID { get; set; }
        public int Fam_drilling_ID { get; set; }
        public int Rebar_diam { get; set; }
        public decimal C12_15 { get; set; }
        public decimal C16_20 { get; set; }
        public decimal C20_25 { get; set; }
        public decimal C25_30 { get; set; }
        public decimal C30_37 { get; set; }
        public decimal C35_45 { get; set; }
        public decimal C40_50 { get; set; }
        public decimal C45_55 { get; set; }
        public decimal C50_60 { get; set; }

        /// <summary>
        /// The new() constraint lets one method build either subclass. Both tables must therefore
        /// carry the same columns, with the same names. The table name is concatenated into the
        /// SQL, so callers pass fixed names.
        /// </summary>
        internal static List<T> GetAll<T>(int connection, string table) where T : ConcreteClassValues, new()
        {
            return HelperSQLite.getSelection(connection, "SELECT * FROM " + table).rows
                .Select(row => new T
                {
                    ID = row.GetInt("ID"),
                    Fam_drilling_ID = row.GetInt("Fam_drilling_ID"),
                    Rebar_diam = row.GetInt("Rebar_diam"),
                    C12_15 = row.GetDecimal("C12_15"),
                    C16_20 = row.GetDecimal("C16_20"),
                    C20_25 = row.GetDecimal("C20_25"),
                    C25_30 = row.GetDecimal("C25_30"),
                    C30_37 = row.GetDecimal("C30_37"),
                    C35_45 = row.GetDecimal("C35_45"),
                    C40_50 = row.GetDecimal("C40_50"),
                    C45_55 = row.GetDecimal("C45_55"),
                    C50_60 = row.GetDecimal("C50_60")
                }).ToList();
        }
    }

    /// <summary>
    /// The design bond resistance fbd (good bond conditions, N/mm²).
    /// </summary>
    public class Ult_bond_resistance : ConcreteClassValues
    {
    }

    /// <summary>
    /// The amplification factor alpha_lb of the minimum anchorage and lap lengths.
    /// </summary>
    public class Amplification_factor : ConcreteClassValues
    {
    }

    /// <summary>
    /// One rebar grade from the rebar_type table, with its Fyk, Ftk and Euk values read as decimal.
    /// </summary>
    public class RebarType
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public decimal Fyk { get; set; }
        public decimal Ftk { get; set; }
        public decimal Euk { get; set; }

        internal static List<RebarType> GetAll(int connection)
        {
            return HelperSQLite.getSelection(connection, "SELECT * FROM rebar_type").rows
                .Select(row => new RebarType
                {
                    ID = row.GetInt("ID"),
                    Name = row.GetString("Name"),
                    Fyk = row.GetDecimal("Fyk"),
                    Ftk = row.GetDecimal("Ftk"),
                    Euk = row.GetDecimal("Euk")
                }).ToList();
        }
    }

    /// <summary>
    /// A help menu entry: the word of its title, which also names its help file.
    /// </summary>
    public class HelpItems
    {
        /// <summary>
        /// Public fields, unlike the properties of the other row classes; they are set through the
        /// object initializer in GetAll.
        /// </summary>
        public int ID;
        public int WordID;

        internal static List<HelpItems> GetAll(int connection)
        {
            // The column is read as lower-case wordID, while the table is named helpfiles.
            return HelperSQLite.getSelection(connection, "SELECT * FROM helpfiles").rows
                .Select(row => new HelpItems { ID = row.GetInt("ID"), WordID = row.GetInt("wordID") }).ToList();
        }
    }
}
