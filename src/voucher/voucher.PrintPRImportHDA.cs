/*
 * Builds and prints the purchase voucher report, and imports detail lines from earlier documents
 * into the voucher's detail table. PrintPR gathers the shared voucher views into a DataSet, picks
 * a .rpt file from the chosen template and sets report variables from the header row. It then
 * previews or prints the report. ImportItem sends control to one import routine based on
 * get_data_from. RetrieveItemsFromHDA loads source data through Processlib and fills the detail
 * table in ImportItemHDA. RetrieveItemsFromPO1 opens a filter dialog and a two-grid selection
 * form, whose grids FormImport_LoadPO1 sets up.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using FA.Global;

using FA.Business;

using FA.Form;


namespace voucher
{
	public partial class voucher : FA.Form.Control.FAForm
	{
    /// <summary>
    /// Static, so it works only on the shared voucherlib state and the print dialog it creates. It
    /// does nothing when the dialog is cancelled or the copy count is not above zero.
    /// </summary>
    public static void PrintPR()
    {
      print myAppPrint = new print();
      myAppPrint.txtTitle.Value = (Public.M_LAN=="V" ? voucherlib.voucherlib.boDmct.Tieu_De_Ct : voucherlib.voucherlib.boDmct.Tieu_De_Ct2);
      myAppPrint.txtSo_Lien.Value = voucherlib.voucherlib.boDmct.So_Lien;
      FA.Global.reportlib.InitComboReport(myAppPrint.cboMau_Bao_Cao, Public.SysID);
      DialogResult res = myAppPrint.ShowDialog();
      
      if (res != DialogResult.Cancel && Public.Get_Int(myAppPrint.txtSo_Lien.Value) > 0)
      {
        // The paper-size prompt is only advisory: either answer goes on to the same print path,
        // and "No" just adds an alert.
        if (voucherlib.voucherlib.ListDataViews[1].Count <= 10)
        {
          DialogResult k = MessageBox.Show("Để tiết kiệm, bạn hãy đặt giấy A5 vào khay máy in?", "Chọn khổ giấy", MessageBoxButtons.YesNo);
          if (k == DialogResult.No)
          {
            Msg.Alert("Bạn đang lãng phí....");
          }
        }

        DataSet ds = new DataSet();
        // Both detail views are sorted by record id and line number before copying, so the report
        // lists lines in entry order. ToTable copies rows in the view's current sort order.
        voucherlib.voucherlib.ListDataViews[1].Sort = "stt_rec, ln";
        
        voucherlib.voucherlib.ListDataViews[2].Sort = "stt_rec, ln";
        // One table is added per entry in ListTableNames, taken from the matching ListDataViews
        // index. The list form's view is appended as the final table.
        for (int i = 0; i < voucherlib.voucherlib.ListTableNames.Length; i++)
        {
          ds.Tables.Add(voucherlib.voucherlib.ListDataViews[i].ToTable());
        }
        ds.Tables.Add(frmList.dv.ToTable());
        // The template row is found by the combo's SelectedIndex, so the combo items must stay in
        // the same order as dtReports rows. For example, rep_file "abc" gives Rpts_Path +
        // "abc.rpt".
        string path= Public.Get_String(reportlib.dtReports.Rows[myAppPrint.cboMau_Bao_Cao.SelectedIndex]["rep_file"]);
        path = Public.Rpts_Path + path;
          path = path + ".rpt";
        // The report object is created before drReportData and the SetReportVar calls, and every
        // variable below is set on it.
        new reportlib(myAppPrint, path, ds);
        reportlib.drReportData = voucherlib.voucherlib.drvPh.Row;
        //==================================================
        // BUNG BIEN HOA DON MUA HANG
        //==================================================
        DateTime ngay = Public.Get_DateTime(voucherlib.voucherlib.drvPh["ngay_ct"]);
        // Message "401" is used as a format string whose arguments 0, 1 and 2 are the day, month
        // and year of ngay_ct.
        string v_ngay = FA.Global.Message.Str("401");
        v_ngay = string.Format(v_ngay, ngay.Day, ngay.Month, ngay.Year);

        string v_so = FA.Global.Message.Str("402");
        v_so = string.Format(v_so, Public.Get_String(voucherlib.voucherlib.drvPh["so_ct"]));


        string v_byword = FA.Global.Message.Str("403");
        // The total-in-words text is built from t_tt.
        v_byword = string.Format(v_byword, reportlib.Num2Words(voucherlib.voucherlib.drvPh["t_tt"]));

        

        reportlib.SetReportVar("nAmount", voucherlib.voucherlib.drvPh["t_tien_nt0"]);
        reportlib.SetReportVar("nCharge", voucherlib.voucherlib.drvPh["t_cp_nt"]);
        reportlib.SetReportVar("nIMPTax", voucherlib.voucherlib.drvPh["t_nk"]);
        reportlib.SetReportVar("nDiscount", voucherlib.voucherlib.drvPh["t_ck_nt"]);
        reportlib.SetReportVar("nTax", voucherlib.voucherlib.drvPh["t_thue_nt"]);
        reportlib.SetReportVar("nTotal", voucherlib.voucherlib.drvPh["t_tt_nt"]);

        reportlib.SetReportVar("title", myAppPrint.txtTitle.Value);
        reportlib.SetReportVar("t_Date", v_ngay);
        reportlib.SetReportVar("t_Number", v_so);
        // A copy count that parses to zero or is empty is sent as the number 0; any other input is
        // passed as entered.
        reportlib.SetReportVar("so_ct_goc", Public.Get_Int(myAppPrint.txtSo_Ct_Goc.Value)==0 ? 0: myAppPrint.txtSo_Ct_Goc.Value);
        reportlib.SetReportVar("s_byword", v_byword);
        //==================================================
        // BUNG BIEN HOA DON XUAT BAN
        //==================================================
        reportlib.SetReportVar("f_kh", Public.Get_String(voucherlib.voucherlib.drvPh["ma_kh"]) + " - " + Public.Get_String(voucherlib.voucherlib.drvPh["ten_kh"]));
        reportlib.SetReportVar("f_dia_chi", Public.Get_String(voucherlib.voucherlib.drvPh["dia_chi"]));
        reportlib.SetReportVar("f_ong_ba", Public.Get_String(voucherlib.voucherlib.drvPh["ong_ba"]));
        reportlib.SetReportVar("f_tk", Public.Get_String(voucherlib.voucherlib.drvPh["ma_nx"]) + " - " + Public.Get_String(voucherlib.voucherlib.drvPh["ten_nx"]));
        reportlib.SetReportVar("f_dien_giai", Public.Get_String(voucherlib.voucherlib.drvPh["dien_giai"]));
        // Invoice number and date are passed as empty strings.
        reportlib.SetReportVar("f_so_hd", "");
        reportlib.SetReportVar("f_ngay_hd", "");
        reportlib.SetReportVar("f_computer", SystemInformation.ComputerName);
        // Runs after the individual variables, together with the other variables for the current
        // SysID.
        reportlib.SetReportVars(Public.SysID);
        int num = Public.Get_Int(myAppPrint.txtSo_Lien.Value);
        // Yes opens a preview. Any other non-cancel result prints num copies directly.
        if (res == DialogResult.Yes) reportlib.ShowReport();
        else
          reportlib.PrintReport(num);

      }
    }

    //===============================
    public void ImportItem()
    {
      // Codes 1 to 4 each run one import routine; any other value imports nothing.
      if (get_data_from == 1)
      {
        ImportItemPO1();
      }
      else if (get_data_from == 2)
      {
        ImportItemPXC();
      }
      if (get_data_from == 3)
      {
        ImportItemTO2();
      }
      else if (get_data_from == 4)
      {
        ImportItemHDA();
      }
    }
    //============================================================
    #region Import Hop dong thuong
    //============================================================
    public void RetrieveItemsFromHDA()
    {
      // Imports are allowed only in modes 'A' and 'E'; in any other mode the method returns
      // without a message.
      if ((voucherlib.voucherlib.M_MODE != 'A') && (voucherlib.voucherlib.M_MODE != 'E'))
        return;

      if (Public.Get_String(voucherlib.voucherlib.drvPh["ma_kh"]).Equals(String.Empty))
      {
        Msg.Alert(string.Format(FA.Global.Message.Str("M03")));
        return;
      }
      // The transaction code must be 3; otherwise message M01 is shown with 3 as its argument.
      if (Public.Get_Int(voucherlib.voucherlib.drvPh["ma_gd"]) != 3)
      {
        Msg.Alert(string.Format(FA.Global.Message.Str("M01"), 3));
        return;
      }
      // From and to dates are both the voucher date, so the lookup covers that single day for the
      // voucher's customer.
      Processlib.ProcessData.DfDFrom = Public.Get_DateTime(voucherlib.voucherlib.drvPh["ngay_ct"]);
      Processlib.ProcessData.DfDTo = Public.Get_DateTime(voucherlib.voucherlib.drvPh["ngay_ct"]);
      Processlib.ProcessData.DfMa_kh = Public.Get_String(voucherlib.voucherlib.drvPh["ma_kh"]);
      Processlib.ProcessData.GetDataFromPrevious(2, "ph81", "ct81", "status IN ('2','3')", "1=1", "so_luong", "ph77", "ct77", "status <> '0'", "1=1", "so_luong", "stt_rec_hda", "ln_hda", "so_ct_hda", "", "", "", "");
      // A null dataset means no data was loaded, so nothing is imported.
      if (Processlib.ProcessData.dsImp == null)
        return;
      // The header and detail views are stored where ImportItemHDA reads them.
      ImportView = Processlib.ProcessData.dvImp;
      ImportDetailView = Processlib.ProcessData.dvImp1;
      ImportItemHDA();
    }
    
    public void ImportItemHDA()
    {
      // All current detail rows are deleted first, so an import replaces the lines rather than
      // adding to them. Any exception while deleting is ignored.
      try
      {
        // XÓA TẤT CẢ CÁC BẢN GHI TRÊN FORM
        foreach (DataRowView dr in voucherlib.voucherlib.ListDataViews[1])
          dr.Delete();
      }
      catch { }
      // importing stays true for the whole loop and is cleared after ReCalAllOnRows.
      importing = true;
      // Keeps this start value only while the detail view is empty. Otherwise it is reset below
      // for each tagged header.
      int lnNew = Int16.MinValue;
      for (int i = 0; i < ImportView.Count; i++)
      {
        // Only headers with a non-zero tag are imported; the same tag rule applies to detail rows.
        if (Public.Get_Int(ImportView[i]["tag"]) == 0)
        {
          continue;
        }

        string sttRecHd = Strings.Trim(Public.Get_String(ImportView[i]["stt_rec"]));
        string soCtHd = Strings.Trim(Public.Get_String(ImportView[i]["so_ct"]));

        // Set for every tagged header, so with several headers the last one's id and number remain
        // on the voucher.
        voucherlib.voucherlib.drvPh["stt_rec_dh"] = sttRecHd;
        voucherlib.voucherlib.drvPh["so_dh"] = soCtHd.Trim();
        // New line numbers continue 8 above the current voucher's highest ln, then step by 4. For
        // example, a maximum of 12 gives 20, 24, 28.
        if (voucherlib.voucherlib.ListDataViews[1].Count != 0)
          lnNew = Public.Get_Int(voucherlib.voucherlib.ListDataTables[1].Compute("MAX(ln)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'")) + 8;
        // The detail view is narrowed to the lines of the current header.
        ImportDetailView.RowFilter = "stt_rec = '" + sttRecHd + "'";
        for (int j = 0; j < ImportDetailView.Count; j++)
        {
          if (Public.Get_Int(ImportDetailView[j]["tag"]) == 0)
          {
            continue;
          }
          DataRow newRow = voucherlib.voucherlib.ListDataTables[1].NewRow();


          // These four fields link each new line back to its source document line.
          newRow["stt_rec_hda"] = ImportDetailView[j]["stt_rec"];
          newRow["ln_hda"] = ImportDetailView[j]["ln"];
          newRow["so_ct_hda"] = ImportDetailView[j]["so_ct"];
          newRow["ngay_ct_hda"] = ImportDetailView[j]["ngay_ct"];
          
          newRow["stt_rec"] = voucherlib.voucherlib.curVoucherID;
          newRow["ln"] = lnNew;
          newRow["ma_vt"] = ImportDetailView[j]["ma_vt"];
          newRow["ten_vt"] = ImportDetailView[j]["ten_vt"];
          newRow["dvt"] = ImportDetailView[j]["dvt"];
          // Looks up the unit conversion factor for the item and unit, with quotes doubled inside
          // the filter. A result of 0, including no match, becomes 1.
          decimal he_so = Public.Get_Decimal(Sql.GetValue(Public.cn, "dmqddvt", "he_so", "ma_vt ='" + Public.Get_String(ImportDetailView[j]["ma_vt"]).Replace("'", "''") + "' and dvt = '" + Public.Get_String(ImportDetailView[j]["dvt"]).Replace("'", "''") + "'"));
          newRow["he_so"] = he_so = (he_so == 0 ? 1 : he_so);
          newRow["ma_kho"] = ImportWarehouseCode;
          newRow["ma_ck"] = Defaults.ma_ck;
          newRow["ma_thue"] = Defaults.ma_thue;
          decimal so_luong = Public.Get_Decimal(ImportDetailView[j]["so_luong"]);
          newRow["so_luong"] = FA.Global.Math.Round(so_luong, Options.Int("M_ROUND_SL"));
          // Quantity times factor gives the converted quantity; for example, 5 at factor 12 gives
          // 60.
          newRow["so_luong1"] = FA.Global.Math.Round(so_luong * he_so , Options.Int("M_ROUND_SL"));
          decimal gia_nt = Public.Get_Decimal(ImportDetailView[j]["gia_nt"]);
          // Foreign amount is quantity times foreign price. The local price is foreign price times
          // Ty_Gia, and the local amount is quantity times local price, each with its own rounding
          // option. For example, 2 × 10 at rate 23000 gives a price of 230000 and an amount of
          // 460000.
          decimal tien_nt = FA.Global.Math.Round(so_luong * gia_nt, Options.Int("M_ROUND_TIEN_NT"));
          decimal gia = FA.Global.Math.Round((gia_nt * voucherlib.voucherlib.Ty_Gia), Options.Int("M_ROUND_GIA"));
          decimal tien = FA.Global.Math.Round((so_luong * gia), Options.Int("M_ROUND_TIEN"));
          // When the voucher currency is the base currency M_MA_NT0, the local price equals the
          // foreign price. Both amounts then use the same M_ROUND_TIEN rounding.
          if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
          {
            gia = gia_nt;
            tien_nt = tien = FA.Global.Math.Round(so_luong * gia_nt , Options.Int("M_ROUND_TIEN"));
          }
          newRow["gia_mua_nt"] = gia_nt;
          newRow["tien_mua_nt"] = tien_nt;
          newRow["gia_mua"] = gia;
          newRow["tien_mua"] = tien;
          newRow["tk_vt"] = ImportDetailView[j]["tk_vt"];

          // Lines with zero quantity are built but never added, and they do not use up a line
          // number.
          if (so_luong != 0)
          {
            voucherlib.voucherlib.ListDataTables[1].Rows.Add(newRow);
            lnNew = lnNew + 4;
          }
        }
      }
      // Totals are recalculated once, after all lines are added.
      ReCalAllOnRows();
      importing = false;
    }
    //============================================================
    #endregion
    //============================================================



    //==============================
    #region Import Purchase Order of Supplier
    //============================================================
    public void RetrieveItemsFromPO1_OLD()
    {
      if ((voucherlib.voucherlib.M_MODE != 'A') && (voucherlib.voucherlib.M_MODE != 'E'))
        return;

      if (Public.Get_String(voucherlib.voucherlib.drvPh["ma_kh"]).Equals(String.Empty))
      {
        Msg.Alert(string.Format(FA.Global.Message.Str("M03")));
        return;
      }
      // This path requires transaction code 1 and reads the sl_duyet quantity column from the
      // source tables.
      if (Public.Get_Int(voucherlib.voucherlib.drvPh["ma_gd"]) != 1)
      {
        Msg.Alert(string.Format(FA.Global.Message.Str("M01"), 1));
        return;
      }

      Processlib.ProcessData.DfDFrom = Public.Get_DateTime(voucherlib.voucherlib.drvPh["ngay_ct"]);
      Processlib.ProcessData.DfDTo = Public.Get_DateTime(voucherlib.voucherlib.drvPh["ngay_ct"]);
      Processlib.ProcessData.DfMa_kh = Public.Get_String(voucherlib.voucherlib.drvPh["ma_kh"]);
      Processlib.ProcessData.GetDataFromPrevious(0, "ph94", "ct94", "status IN ('2','3')", "1=1", "sl_duyet", "ph77", "ct77", "status <> '0'", "1=1", "so_luong", "stt_rec_po1", "ln_po1", "so_ct_po1", "", "", "", "");

      if (Processlib.ProcessData.dsImp == null)
        return;
      ImportView = Processlib.ProcessData.dvImp;
      ImportDetailView = Processlib.ProcessData.dvImp1;
      ImportItemPO1();
    }
    //=====
    public void RetrieveItemsFromPO1()
    {
      if ((voucherlib.voucherlib.M_MODE != 'A') && (voucherlib.voucherlib.M_MODE != 'E')) return;

      if (Public.Get_String(voucherlib.voucherlib.drvPh["ma_kh"]).Equals(String.Empty))
      {
        Msg.Alert(string.Format(FA.Global.Message.Str("M03")));
        return;
      }
      if (Public.Get_Int(voucherlib.voucherlib.drvPh["ma_gd"]) != 1)
      {
        Msg.Alert(string.Format(FA.Global.Message.Str("M01"), 1));
        return;
      }

      // SysID is switched to "PRTranPO1" while the dialog and list form are built. It is restored
      // on cancel and at the end.
      string p_sysid =Public.SysID;
      Public.SysID = "PRTranPO1";
      frmDataFilter f = new frmDataFilter();
      f.Text = Public.M_LAN == "V" ? "Lọc dữ liệu" : "Filter";
      f.txtMa_ncc.Value = Public.Get_String(voucherlib.voucherlib.drvPh["ma_kh"]);
      f.lblTen_ncc.Value = Public.Get_String(voucherlib.voucherlib.drvPh["ten_kh"]);
      f.txtNgay_Ct1.Value = Public.Get_DateTime(voucherlib.voucherlib.drvPh["ngay_ct"]);
      f.txtNgay_Ct2.Value = Public.Get_DateTime(voucherlib.voucherlib.drvPh["ngay_ct"]);
      f.StartPosition = FormStartPosition.CenterParent;
      if (f.ShowDialog() != DialogResult.OK)
      {
        Public.SysID = p_sysid;
        return;
      }

      // The filter dialog's values become the query object's criteria; frmList uses this object as
      // boObject.
      Poctpo1 lsql = new Poctpo1();
      lsql.So_dh = Public.Get_String(f.txtSo_phieu_yc.Value);
      lsql.Ngay_Ct1 = Public.Get_DateTime(f.txtNgay_Ct1.Value);
      lsql.Ngay_Ct2 = Public.Get_DateTime(f.txtNgay_Ct2.Value);
      lsql.Ma_kh = Public.Get_String(f.txtMa_ncc.Value);
      lsql.Ma_dvcs = Public.Get_String(f.txtMa_dvcs.Value);

      formMain = new frmList();
      formMain.Width = voucherlib.voucherlib.frmVoucher.Width;
      formMain.Height = voucherlib.voucherlib.frmVoucher.Height;
      // These handlers and the list form are stored in static frmList fields, which the selection
      // form shares.
      frmList.menuEventHandler = new EventHandler(Main_mnuItems_Click);
      frmList.toolbarButtonClickEventHandler = new ToolBarButtonClickEventHandler(Main_tbFile_ButtonClick);
      formMain.MenuItemsTexts = Public.M_LAN == "V" ? "&Chọn,-,&Thoát ra" : "&Select,-,&Exit";
      formMain.MenuItemsShortCuts = "121,0,131187";
      formMain.MenuItemsPics = "Save.bmp,print.bmp,close.bmp";
      formMain.SetSecurity = false;     
      frmList.boObject = lsql;
      frmList.FormList = formMain;
      // The Load handler is attached before Show, so the grid setup runs when the form first
      // loads.
      frmList.FormList.Load += FormImport_LoadPO1;
      // Show is non-modal, so the method continues and restores SysID while the user is still
      // choosing.
      formMain.Show();


      Public.SysID = p_sysid;
    }
    public void FormImport_LoadPO1(object sender, EventArgs e)
    {
      // The list form is sized to the voucher form. The header grid sits at y=25 and takes half of
      // (height − 100); for example, a height of 700 gives 300.
      ImportDataSet = frmList.ds;
      frmList.FormList.Size = new Size(voucherlib.voucherlib.frmVoucher.Width, voucherlib.voucherlib.frmVoucher.Height);
      frmList.FormList.grdLookUp.Dock = DockStyle.None;
      frmList.FormList.grdLookUp.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      frmList.FormList.grdLookUp.Location = new System.Drawing.Point(0, 25);
      frmList.FormList.grdLookUp.Size = new Size(frmList.FormList.Size.Width - 8, (frmList.FormList.Size.Height - 100) / 2);
      frmList.FormList.grdLookUp.AllowEditing = true;
      // In the header grid only the first two columns stay editable.
      for (int i = 2; i < frmList.FormList.grdLookUp.Cols.Count; i++)
      {
        frmList.FormList.grdLookUp.Cols[i].AllowEditing = false;
      }
      frmList.FormList.grdLookUp.KeyUp += new KeyEventHandler(grdKeyup);
      frmList.FormList.grdLookUp.MouseClick += new MouseEventHandler(grdMouseClick);

      gridLookUpCt = new FA.Form.Control.FAGrid();
      // The detail grid is placed right under the header grid, with the same size.
      gridLookUpCt.Location = new System.Drawing.Point(0, frmList.FormList.grdLookUp.Size.Height + 25);
      gridLookUpCt.Size = frmList.FormList.grdLookUp.Size;
      gridLookUpCt.AutoResize = false;
      frmList.FormList.Controls.Add(gridLookUpCt);
      // Detail rows come from the dataset's "ctxx" table through a new view, which the position
      // handler can filter.
      ImportOrderTable = ImportDataSet.Tables["ctxx"];
      ImportDetailView = new DataView(ImportOrderTable);
      gridLookUpCt.SetDataBinding(ImportDetailView, null);
      gridLookUpCt.SetGridDefine("PRTranPO1CT");
      gridLookUpCt.AllowEditing = true;

      // Detail columns 1 up to Count − 3 are locked except SO_LUONG and TAG, compared in upper
      // case. Column 0 and the last two columns are left as they are.
      for (int i = 1; i < gridLookUpCt.Cols.Count - 2; i++)
      {
        if ((string.Compare(gridLookUpCt.Cols[i].Name.ToUpper(), "SO_LUONG") != 0) &&
            (string.Compare(gridLookUpCt.Cols[i].Name.ToUpper(), "TAG") != 0))
          gridLookUpCt.Cols[i].AllowEditing = false;
      }
      // The position handler is attached before the position is set to the first row, so later
      // header changes reach it.
      frmList.FormList.cm.PositionChanged += new EventHandler(cm_PositionChanged);
      if (frmList.FormList.cm.Count > 0) frmList.FormList.cm.Position = 0;

      frmList.FormList.grdLookUp.Select(0, 0);
      // When a current header row exists, the detail view starts filtered to that header's
      // stt_rec.
      if (frmList.drv != null)
        ImportDetailView.RowFilter = "stt_rec = '" + Public.Get_String(frmList.drv["stt_rec"]) + "'";
    }
    //============================================================
    #endregion
    //============================================================

		
  }
}
