/*
 * Loads a two-level result for a lookup by date range, order number, customer and unit code, with
 * the filter fields set before ReadData is called. Detail lines come from the database function
 * poctpo1b into table ctxx. Headers come from ph94 with the customer name and tax code from dmkh,
 * kept only when their stt_rec appears in that detail query and their status is not '0', into
 * table phxx. A relation on stt_rec then joins each header to its lines. ReadData has no
 * try/catch, so database errors reach the caller as exceptions.
 */
using System;
using System.Windows.Forms;
using System.Data;
using FA.Data;
using FA.Global;

namespace FA.Business
{
    public class Poctpo1 : BusinessTier
    {
        private string _so_dh;
        public string So_dh
        {
            get { return _so_dh; }
            set { _so_dh = value; }
        }
        public string Ma_kh = string.Empty;

        private string _so_lenh_vc;
        public string So_lenh_vc
        {
            get { return _so_lenh_vc; }
            set { _so_lenh_vc = value; }
        }

        /// <summary>
        /// Both dates start at DateTime.MinValue and are sent to the function as given if the
        /// caller does not set them.
        /// </summary>
        public DateTime Ngay_Ct1=DateTime.MinValue;
        public DateTime Ngay_Ct2=DateTime.MinValue;
        public string Ma_dvcs=string.Empty;
        public string Ma_vi_tri_kh;
        public string Gio_gh;

        public Poctpo1()
            : base()
        {
            // The order number starts as an empty string, so until it is set the function receives
            // '' for it.
            this._so_dh = "";
        }

        public override DataSet ReadData()
        {
            DataSet ds = new DataSet("ctqtbb");
            DataTable ctxx= null;
            DataTable phxx = null;
            // Each detail row gets a tag column set to 0, and rows are sorted by so_ct, then by
            // ngay_de_nghi_nh.
            string strSql_ct = " select 0 as tag, a.* from poctpo1b('{0}', '{1}', '{2}', '{3}', '{4}') a order by a.so_ct, a.ngay_de_nghi_nh";
            // Dates are formatted by Convert_to_en_US, and the text filters have their quotes
            // doubled by Poctpr1.SqlText before they are placed between quotes.
            string SQLdetail = string.Format( strSql_ct,
                                                                    FA.Global.Public.Convert_to_en_US(Ngay_Ct1),
                                                                    FA.Global.Public.Convert_to_en_US(Ngay_Ct2),
                                                                    Poctpr1.SqlText(_so_dh),
                                                                    Poctpr1.SqlText(Ma_kh),
                                                                    Poctpr1.SqlText(Ma_dvcs));
            Sql.SQLRetrieve(FA.Global.Public.cn, SQLdetail, "ctxx", ref ds);
            ctxx = ds.Tables["ctxx"];
            

            string SQL="";
            SQL = string.Format(    " SELECT 0 as tag, a.*, b.ten_kh as ten_kh, b.ma_so_thue");
            SQL += string.Format(   " FROM ph94 a LEFT JOIN dmkh b ON a.ma_kh = b.ma_kh ");
            // The whole detail query is embedded as a subquery, so poctpo1b runs a second time
            // with the same arguments. As a result, headers without a matching detail row are not
            // loaded.
            SQL += string.Format(   " WHERE a.status <> '0' and a.stt_rec IN (SELECT stt_rec FROM ({0})a)", SQLdetail);
            Sql.SQLRetrieve(FA.Global.Public.cn, SQL, "phxx", ref ds);
            phxx = ds.Tables["phxx"];
        
            // With createConstraints set to false, no unique or foreign-key constraint is added,
            // so a detail row whose stt_rec has no loaded header does not make the relation fail.
            DataRelation phCtRelation = new DataRelation("rPh_Ct", phxx.Columns["stt_rec"], ctxx.Columns["stt_rec"], false);
            ds.Relations.Add(phCtRelation);

            return ds;
        }
    }
}
