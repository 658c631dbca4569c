using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Npgsql;

namespace FA.Global
{
    public static class Public
    {
        public static void CloseConnection()
        {
            if (cn != null)
            {
                cn.Close();
            }
            if (syscn != null)
            {
                syscn.Close();
            }
        }

        // A date as 'yyyyMMdd', which PostgreSQL reads as a date literal.
        public static string Convert_to_en_US(object value)
        {
            return Get_DateTime(value).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }

        public static string Convert_to_vi_VN(DateTime value)
        {
            return value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        public static void CreateConnetion()
        {
            cn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["cn"].ConnectionString);
            cn.Open();
            syscn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["syscn"].ConnectionString);
            syscn.Open();
        }

        public static void CreatePublic()
        {
            ci = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            ci.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            AppPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            Rpts_Path = AppPath + "Reports" + Path.DirectorySeparatorChar;
            Options.Load();
            M_LAN = Options.Str("M_LAN") == "E" ? "E" : "V";
            M_ROUND_TIEN = Options.Int("M_ROUND_TIEN");
            M_ROUND_TIEN_NT = Options.Int("M_ROUND_TIEN_NT");
        }

        public static bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public static DateTime GetEmptyDate()
        {
            return DateTime.MinValue;
        }

        public static bool Get_Bool(object value)
        {
            if (value is bool)
            {
                return (bool)value;
            }
            return Get_String(value).Equals("true", StringComparison.OrdinalIgnoreCase) || Get_Decimal(value) != 0;
        }

        public static DateTime Get_DateTime(object value)
        {
            if (value is DateTime)
            {
                return (DateTime)value;
            }
            DateTime result;
            string text = Get_String(value);
            if (DateTime.TryParseExact(text, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out result)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            return DateTime.MinValue;
        }

        public static decimal Get_Decimal(object value)
        {
            if (value == null || value is DBNull)
            {
                return 0;
            }
            if (value is bool)
            {
                return (bool)value ? 1 : 0;
            }
            if (value is string)
            {
                decimal result;
                return decimal.TryParse((string)value, NumberStyles.Any, CultureInfo.InvariantCulture, out result) ? result : 0;
            }
            try
            {
                return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int Get_Int(object value)
        {
            return (int)Get_Decimal(value);
        }

        public static float Get_Single(object value)
        {
            return (float)Get_Decimal(value);
        }

        public static string Get_String(object value)
        {
            return value == null || value is DBNull ? "" : Convert.ToString(value);
        }

        public static void PrintError(Exception ex)
        {
            MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static string AppPath;
        public static string M_LAN;
        public static int M_ROUND_TIEN;
        public static int M_ROUND_TIEN_NT;
        public static string Rpts_Path;
        public static string SysID;
        public static CultureInfo ci;
        public static NpgsqlConnection cn;
        public static NpgsqlConnection syscn;
    }
}
