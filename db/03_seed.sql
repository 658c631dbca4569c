-- Seed data: one unit (CTY), the masters, the settings the program reads, two saved
-- receipts and one open source document of each import kind.
-- Voucher dates are relative to the day the database is created: the import filters default
-- to today or to the receipt date, so the open source documents are dated today.

-------------------------------------------------------------------------------
-- Settings
-------------------------------------------------------------------------------

INSERT INTO options (name, val) VALUES
    ('M_LAN',           'V'),
    ('M_TEN_CTY',       'Công ty TNHH Thương mại An Phát'),
    ('M_DIA_CHI',       '12 Nguyễn Trãi, Quận 1, TP. Hồ Chí Minh'),
    ('M_MA_NT0',        'VND'),
    ('M_ROUND_TIEN',    '0'),
    ('M_ROUND_TIEN_NT', '2'),
    ('M_ROUND_GIA',     '0'),
    ('M_ROUND_GIA_NT',  '4'),
    ('M_ROUND_SL',      '3'),
    ('M_ROUND_HESO',    '4'),
    ('M_THUE_GV',       '0'),
    ('M_CK_GV',         '0'),
    ('FORMAT_SL',       '#,##0.###'),
    ('FORMAT_TIEN',     '#,##0'),
    ('FORMAT_TIEN_NT',  '#,##0.00'),
    ('M_SURE_DELE',     'Có chắc chắn xóa chứng từ này không?'),
    ('M_SURE_POST',     'Ghi sổ chứng từ không thành công. Chọn OK để dừng, Cancel để tiếp tục.'),
    ('M_WS_ID',         'WS01'),
    ('m_process',       'Đang xử lý...');

-- Messages of the program (SysID PRTran): texts it reads with Message.Str and the captions
-- of the controls tagged "#L=xxx#".
INSERT INTO messages (sysid, id, text_v, text_e) VALUES
    ('PRTran', '000', 'Phiếu nhập mua hàng', 'Goods receipt'),
    ('PRTran', '013', 'Tổng số lượng', 'Total quantity'),
    ('PRTran', '015', 'Tổng thanh toán', 'Total payment'),
    ('PRTran', '016', 'Chi tiết', 'Details'),
    ('PRTran', '018', 'Tiền ', 'Amount '),
    ('PRTran', '019', 'Tiền {0}', 'Amount {0}'),
    ('PRTran', '024', 'Giá mua ', 'Purchase price '),
    ('PRTran', '030', 'Chi phí', 'Charges'),
    ('PRTran', '032', 'Giá', 'Price'),
    ('PRTran', '033', 'Giá {0}', 'Price {0}'),
    ('PRTran', '034', 'Chi phí', 'Charges'),
    ('PRTran', '036', 'Chi phí {0}', 'Charges {0}'),
    ('PRTran', '037', 'Chi phí', 'Charges'),
    ('PRTran', '038', 'Chiết khấu {0}', 'Discount {0}'),
    ('PRTran', '039', 'Chiết khấu', 'Discount'),
    ('PRTran', '040', 'Thuế GTGT {0}', 'VAT {0}'),
    ('PRTran', '041', 'Thuế GTGT', 'VAT'),
    ('PRTran', '052', 'Thuế NK ', 'Import duty '),
    ('PRTran', '055', 'Số lượng nhận vượt số lượng kế hoạch nhận hàng.', 'The quantity exceeds the delivery plan.'),
    ('PRTran', '101', 'Số phiếu từ/đến', 'Voucher no. from/to'),
    ('PRTran', '102', 'Ngày từ/đến', 'Date from/to'),
    ('PRTran', '103', 'Tổng tiền từ/đến', 'Total from/to'),
    ('PRTran', '105', 'Nhà cung cấp', 'Supplier'),
    ('PRTran', '106', 'Tài khoản có', 'Credit account'),
    ('PRTran', '110', 'Diễn giải', 'Description'),
    ('PRTran', '114', 'Chỉ phiếu của tôi', 'My vouchers only'),
    ('PRTran', '115', 'Trạng thái', 'Status'),
    ('PRTran', '116', 'Nhận', 'OK'),
    ('PRTran', '117', 'Hủy', 'Cancel'),
    ('PRTran', '118', 'Ngoại tệ', 'Currency'),
    ('PRTran', '122', 'Điều kiện lọc', 'Filter'),
    ('PRTran', '126', 'Số phiếu QC', 'QC no.'),
    ('PRTran', '127', 'Số phiếu xuất', 'Issue no.'),
    ('PRTran', '203', 'Phân bổ chi phí', 'Allocated charges'),
    ('PRTran', '205', 'Nhận', 'OK'),
    ('PRTran', '206', 'Hủy', 'Cancel'),
    ('PRTran', '207', 'Tổng chi phí trên các dòng khác tổng chi phí đã khai báo.', 'The line charges do not add up to the charges entered.'),
    ('PRTran', '401', 'Ngày {0} tháng {1} năm {2}', 'Date {1}/{0}/{2}'),
    ('PRTran', '402', 'Số: {0}', 'No.: {0}'),
    ('PRTran', '403', 'Bằng chữ: {0}', 'In words: {0}'),
    ('PRTran', '600', 'Thông tin chung', 'General'),
    ('PRTran', '602', 'Nhà cung cấp', 'Supplier'),
    ('PRTran', '603', 'Người giao hàng', 'Delivered by'),
    ('PRTran', '604', 'Địa chỉ', 'Address'),
    ('PRTran', '605', 'Diễn giải', 'Description'),
    ('PRTran', '606', 'Tài khoản có', 'Credit account'),
    ('PRTran', '607', 'Nhân viên mua hàng', 'Buyer'),
    ('PRTran', '609', 'Số phiếu', 'Voucher no.'),
    ('PRTran', '610', 'Ngày lập phiếu', 'Issue date'),
    ('PRTran', '611', 'Ngày hạch toán', 'Posting date'),
    ('PRTran', '612', 'Ngoại tệ', 'Currency'),
    ('PRTran', '700', 'Hóa đơn', 'Invoice'),
    ('PRTran', '703', 'Người liên hệ', 'Contact'),
    ('PRTran', '704', 'Địa chỉ', 'Address'),
    ('PRTran', '706', 'Mã số thuế', 'Tax code'),
    ('PRTran', '708', 'Điều khoản thanh toán', 'Payment terms'),
    ('PRTran', '709', 'Hạn thanh toán', 'Due date'),
    ('PRTran', '710', '% chiết khấu thanh toán', 'Early payment discount %'),
    ('PRTran', '711', 'Hạn chiết khấu', 'Discount date'),
    ('PRTran', '712', 'Hình thức thanh toán', 'Payment method'),
    ('PRTran', '801', 'Người nhận hàng', 'Received by'),
    ('PRTran', '802', 'Địa chỉ nhận hàng', 'Delivery address'),
    ('PRTran', '803', 'Kho nhận', 'Receiving warehouse'),
    ('PRTran', '804', 'Hình thức vận chuyển', 'Shipping method'),
    ('PRTran', '805', 'Thời gian chờ hàng', 'Waiting time'),
    ('PRTran', '806', 'Ngày đề nghị nhận', 'Requested date'),
    ('PRTran', '807', 'Ngày hứa giao', 'Promised date'),
    ('PRTran', '808', 'Ngày nhận hàng', 'Receipt date'),
    ('PRTran', '900', 'Ghi chú', 'Note'),
    ('PRTran', '901', 'Giá đã có thuế', 'Prices include VAT'),
    ('PRTran', '902', 'Tính thuế sau chiết khấu', 'VAT after discount'),
    ('PRTran', '903', 'Chiết khấu giảm giá vốn', 'Discount reduces cost'),
    ('PRTran', '904', 'Hiện các cột ẩn', 'Show hidden columns'),
    ('PRTran', '917', 'Đơn vị', 'Unit'),
    ('PRTran', '921', 'Nhận', 'OK'),
    ('PRTran', '932', 'Loại giao dịch', 'Transaction type'),
    ('PRTran', '933', 'Tiền mua', 'Purchase amount'),
    ('PRTran', '934', 'Tiền hàng', 'Goods amount'),
    ('PRTran', '935', 'Chiết khấu', 'Discount'),
    ('PRTran', '936', 'Thuế GTGT', 'VAT'),
    ('PRTran', '937', 'Nhận hàng', 'Delivery'),
    ('PRTran', '940', 'Thuế tính vào giá vốn', 'VAT included in cost'),
    ('PRTran', '941', 'Thuế nhập khẩu', 'Import duty'),
    ('PRTran', '942', 'Giá trị nhập kho', 'Stock value'),
    ('PRTran', '943', 'Bảng giá', 'Price list'),
    ('PRTran', '944', 'Chưa nhập mã đơn vị.', 'The unit is required.'),
    ('PRTran', '947', 'Số đơn hàng', 'Order no.'),
    ('PRTran', '951', 'Số hợp đồng', 'Contract no.'),
    ('PRTran', '952', 'Mã hàng', 'Item'),
    ('PRTran', '953', 'TK vật tư', 'Stock account'),
    ('PRTran', '954', 'Mã lô', 'Lot'),
    ('PRTran', '955', 'Mã kho', 'Warehouse'),
    ('PRTran', '960', 'Đánh giá NCC', 'Supplier rating'),
    ('PRTran', '961', 'Nhận xét về NCC', 'Notes on the supplier'),
    ('PRTran', 'M01', 'Chức năng này dùng cho loại giao dịch {0}.', 'This import needs transaction type {0}.'),
    ('PRTran', 'M02', 'Chứng từ đã được xử lý, không sửa hoặc xóa được.', 'The voucher has been processed and cannot be changed or deleted.'),
    ('PRTran', 'M03', 'Chưa chọn nhà cung cấp.', 'Choose the supplier first.'),
    ('PRTran', 'M12', 'Mặt hàng {0} nhận vượt số lượng của đơn hàng {1}.', 'Item {0} exceeds the quantity of purchase order {1}.');

-- System messages. A caption tagged "#LSxxx#" reads the row with id 'xxx'
-- ("#LS011#" -> '011', "#LS033#" -> '033').
INSERT INTO sysmessages (id, text_v, text_e) VALUES
    ('011', 'Trạng thái', 'Status'),
    ('017', 'Không tìm thấy chứng từ nào thỏa điều kiện lọc.', 'No voucher matches the filter.'),
    ('033', 'Xử lý', 'Action'),
    ('122', 'Tìm kiếm chứng từ', 'Find vouchers'),
    ('M21', 'Chưa nhập đủ số serial của các mặt hàng.', 'Serial numbers are missing.'),
    ('M22', 'Chưa nhập đủ thông tin lô của các mặt hàng.', 'Lot details are missing.');

-- Users: admin/admin and viewer/viewer (password = md5 of the password).
INSERT INTO users (user_id, user_name, password, full_name, ma_dvcs, is_admin) VALUES
    (1, 'admin',  md5('admin'),  'Quản trị hệ thống', 'CTY', 0),
    (2, 'viewer', md5('viewer'), 'Người xem',         'CTY', 0);

INSERT INTO userrights (user_id, sysid, r_read, r_add, r_edit, r_delete, r_print) VALUES
    (1, 'PRTran',    1, 1, 1, 1, 1),
    (1, 'PRTran2',   1, 1, 1, 1, 1),
    (1, 'PRTranPO1', 1, 1, 1, 1, 1),
    (1, 'POGetData', 1, 1, 1, 1, 1),
    (2, 'PRTran',    1, 0, 0, 0, 0);

INSERT INTO userunits (user_id, ma_dvcs) VALUES
    (1, 'CTY'),
    (2, 'CTY');

INSERT INTO dmct (ma_ct, ten_ct, ten_ct2, tieu_de_ct, tieu_de_ct2, so_lien, m_sl_ct0, m_ngay_ct, m_ph, m_ct, so_ct)
VALUES ('PR1', 'Phiếu nhập mua hàng', 'Goods receipt', 'PHIẾU NHẬP MUA HÀNG', 'GOODS RECEIPT VOUCHER',
        1, 100, 0, 'ph77', 'ct77', 0);

-- Report templates; the program adds ".rpt" to rep_file.
INSERT INTO reports (sysid, stt, rep_file, rep_name_v, rep_name_e) VALUES
    ('PRTran',  1, 'prtran',  'Phiếu nhập mua hàng', 'Goods receipt voucher'),
    ('PRTran2', 1, 'prtran2', 'So sánh giá mua',     'Purchase price comparison');

INSERT INTO dmmagd (ma_ct, ma_gd, ten_gd, ten_gd2, status) VALUES
    ('PR1', 1, 'Nhập mua theo đơn hàng', 'Receipt from a purchase order', '1'),
    ('PR1', 2, 'Nhập từ phiếu xuất PXC', 'Receipt from an internal issue (PXC)', '1'),
    ('PR1', 3, 'Nhập theo hợp đồng', 'Receipt under a contract', '1');

INSERT INTO dmttct (ma_ct, status, statusname, statusname2) VALUES
    ('PR1', '0', 'Lập chứng từ', 'Draft'),
    ('PR1', '1', 'Chờ duyệt', 'Awaiting approval'),
    ('PR1', '2', 'Nhập kho', 'Posted to stock'),
    ('PR1', '3', 'Chuyển sổ cái', 'Posted to the ledger');

-------------------------------------------------------------------------------
-- Masters
-------------------------------------------------------------------------------

INSERT INTO dmdvcs (ma_dvcs, ten_dvcs, ten_dvcs2, dia_chi, ma_so_thue) VALUES
    ('CTY', 'Công ty TNHH Thương mại An Phát', 'An Phat Trading Co., Ltd',
     '12 Nguyễn Trãi, Quận 1, TP. Hồ Chí Minh', '0301234567');

INSERT INTO vouchertranssource (ma_dvcs, db_ws_id) VALUES ('CTY', 'WS01');

INSERT INTO dmnt (ma_nt, ten_nt, ten_nt2) VALUES
    ('VND', 'Đồng Việt Nam', 'Vietnamese dong'),
    ('USD', 'Đô la Mỹ', 'US dollar');

INSERT INTO dmtk (tk, ten_tk, ten_tk2) VALUES
    ('1331', 'Thuế GTGT được khấu trừ', 'Deductible VAT'),
    ('1521', 'Nguyên liệu, vật liệu', 'Raw materials'),
    ('1561', 'Giá mua hàng hóa', 'Goods for resale'),
    ('331',  'Phải trả cho người bán', 'Trade payables'),
    ('3333', 'Thuế xuất, nhập khẩu', 'Import and export duties'),
    ('515',  'Doanh thu hoạt động tài chính', 'Financial income');

INSERT INTO dmkh (ma_kh, ten_kh, ten_kh2, dia_chi, ong_ba, ma_so_thue, dien_thoai, cc_yn, nv_yn) VALUES
    ('NCC01', 'Công ty CP Thép Việt', 'Viet Steel JSC',
     '45 Lê Lợi, TP. Biên Hòa, Đồng Nai', 'Trần Văn Bình', '3600123456', '0251 3822 111', 1, 0),
    ('NCC02', 'Công ty TNHH Bao bì Sài Gòn', 'Saigon Packaging Co., Ltd',
     '8 Kinh Dương Vương, Quận 6, TP. Hồ Chí Minh', 'Phạm Thị Lan', '0309876543', '028 3751 222', 1, 0),
    ('NV01',  'Nguyễn Văn An', 'Nguyen Van An',
     '12 Nguyễn Trãi, Quận 1, TP. Hồ Chí Minh', '', '', '', 0, 1);

INSERT INTO dmnvbh (ma_nvbh, ten_nvbh, ten_nvbh2) VALUES
    ('NV01', 'Nguyễn Văn An', 'Nguyen Van An');

INSERT INTO dmkho (ma_kho, ten_kho, ten_kho2, ma_dvcs, ds_ma_dvcs, cho_qc) VALUES
    ('K01', 'Kho nguyên vật liệu', 'Materials warehouse', 'CTY', 'CTY', 0),
    ('K02', 'Kho hàng hóa',        'Goods warehouse',     'CTY', 'CTY', 0),
    ('KQC', 'Kho chờ kiểm tra chất lượng', 'Quality control warehouse', 'CTY', 'CTY', 1);

INSERT INTO dmvt (ma_vt, ten_vt, ten_vt2, dvt, tk_vt, ma_kho, part_no, vt_ton_kho, gia_ton,
                  sua_tk_vt, lo_yn, seri_yn, qc_yn, weight, volume) VALUES
    ('VT01', 'Thép tấm 2mm', 'Steel sheet 2mm', 'KG', '1521', 'K01', '', 1, 1, 0, 0, 0, 0, 1, 0.000127),
    ('VT02', 'Thùng carton 5 lớp', 'Carton box, 5 ply', 'CAI', '1561', 'K02', '8934567000012', 1, 1, 0, 0, 0, 0, 0.45, 0.036),
    ('VT03', 'Sơn chống gỉ', 'Anti-rust paint', 'LIT', '1521', 'KQC', '', 1, 1, 0, 0, 0, 1, 1.3, 0.001);

INSERT INTO dmqddvt (ma_vt, dvt, he_so) VALUES
    ('VT01', 'KG',  1),
    ('VT01', 'TAN', 1000),
    ('VT02', 'CAI', 1),
    ('VT02', 'BO',  10),
    ('VT03', 'LIT', 1),
    ('VT03', 'THUNG', 20);

INSERT INTO dmbarcode (part_no, ma_vt) VALUES ('8934567000012', 'VT02');

INSERT INTO dmmack (ma_ck, ten_ck, ten_ck2, pt_ck) VALUES
    ('CK00', 'Không chiết khấu', 'No discount', 0),
    ('CK02', 'Chiết khấu 2%', 'Discount 2%', 2),
    ('CK05', 'Chiết khấu 5%', 'Discount 5%', 5);

INSERT INTO dmthue (ma_thue, ten_thue, ten_thue2, thue_suat, tk_thue_co) VALUES
    ('00', 'Thuế suất 0%', 'VAT 0%', 0, '1331'),
    ('05', 'Thuế suất 5%', 'VAT 5%', 5, '1331'),
    ('10', 'Thuế suất 10%', 'VAT 10%', 10, '1331');

INSERT INTO dmthuenk (ma_thue_nk, ten_thue_nk, ten_thue_nk2, thue_suat_nk, tk_thue_nk) VALUES
    ('NK00', 'Thuế nhập khẩu 0%', 'Import duty 0%', 0, '3333'),
    ('NK05', 'Thuế nhập khẩu 5%', 'Import duty 5%', 5, '3333');

INSERT INTO dmloaick (ma_loai, ten_loai, ten_loai2, loai_ck, loai_ck2, loai_ck3, tk_no, tk_co) VALUES
    ('CKTM', 'Chiết khấu thương mại', 'Trade discount', 1, 1, 0, '331', '1521'),
    ('CKTT', 'Chiết khấu thanh toán', 'Early payment discount', 2, 0, 0, '331', '515');

INSERT INTO dmcp (ma_loai, ten_cp, ten_cp2, loai_cp, loai_pb) VALUES
    ('VC', 'Chi phí vận chuyển', 'Freight', 1, 1),
    ('BH', 'Chi phí bảo hiểm', 'Insurance', 2, 4),
    ('VCTL', 'Chi phí vận chuyển theo trọng lượng', 'Freight by weight', 1, 2);

INSERT INTO dmtt (ma_tt, ten_tt, ten_tt2, han_tt, pt_gg, han_tt_gg) VALUES
    ('TT00', 'Thanh toán ngay', 'Cash on delivery', 0, 0, 0),
    ('TT30', 'Thanh toán trong 30 ngày, giảm 2% nếu trả trong 10 ngày', 'Net 30, 2% 10 days', 30, 2, 10);

INSERT INTO dmhttt (ma_httt, ten_httt, ten_httt2) VALUES
    ('TM', 'Tiền mặt', 'Cash'),
    ('CK', 'Chuyển khoản', 'Bank transfer');

INSERT INTO dmnx (ma_nx, ten_nx, ten_nx2, tk, ten_tk) VALUES
    ('331', 'Phải trả cho người bán', 'Trade payables', '331', 'Phải trả cho người bán');

INSERT INTO dmctdf (ma_ct, ma_dvcs, ma_kho, ma_nx, ma_ck, ma_thue, check_seri) VALUES
    ('PR1', 'CTY', 'KQC', '331', 'CK00', '10', 0);

-- Purchase price list 01 of unit CTY.
INSERT INTO dmbanggia (ma_bang_gia, ten_bang_gia, ten_bang_gia2, ma_dvcs, loai_bang_gia, loai_bang_gia2, active) VALUES
    ('01', 'Bảng giá mua CTY', 'CTY purchase prices', 'CTY', 1, 2, 1);

INSERT INTO dmgiabanct (ma_bang_gia, ma_vt, dvt, ma_kh, ma_nt, sl_tu, gia, ma_thue) VALUES
    ('01', 'VT01', 'KG',  '',      'VND', 0,   25000, '10'),
    ('01', 'VT01', 'KG',  '',      'USD', 0,   1.05,  '10'),
    ('01', 'VT02', 'CAI', '',      'VND', 0,   12000, '10'),
    ('01', 'VT02', 'CAI', 'NCC02', 'VND', 100, 11000, '10'),
    ('01', 'VT03', 'LIT', '',      'VND', 0,   85000, '10');

-------------------------------------------------------------------------------
-- Grid layouts
-------------------------------------------------------------------------------

INSERT INTO griddef (gridid, ma_ct, stt, field, caption_v, caption_e, width, visible, editable, format) VALUES
    ('ct77', 'PR1',  1, 'ma_vt',        'Mã hàng',          'Item',               90, 1, 1, ''),
    ('ct77', 'PR1',  2, 'ten_vt',       'Tên hàng',         'Item name',         200, 1, 0, ''),
    ('ct77', 'PR1',  3, 'part_no',      'Mã vạch',          'Barcode',           100, 1, 1, ''),
    ('ct77', 'PR1',  4, 'dvt',          'Đvt',              'Unit',               50, 1, 1, ''),
    ('ct77', 'PR1',  5, 'ma_kho',       'Mã kho',           'Warehouse',          70, 1, 1, ''),
    ('ct77', 'PR1',  6, 'so_luong',     'Số lượng',         'Quantity',           80, 1, 1, '#,##0.###'),
    ('ct77', 'PR1',  7, 'so_luong1',    'SL quy đổi',       'Base quantity',      80, 1, 1, '#,##0.###'),
    ('ct77', 'PR1',  8, 'gia_mua_nt',   'Giá mua',          'Purchase price',    100, 1, 1, '#,##0.####'),
    ('ct77', 'PR1',  9, 'tien_mua_nt',  'Tiền',             'Amount',            110, 1, 1, '#,##0.##'),
    ('ct77', 'PR1', 10, 'gia_mua',      'Giá mua VND',      'Purchase price VND',100, 0, 0, '#,##0'),
    ('ct77', 'PR1', 11, 'tien_mua',     'Tiền VND',         'Amount VND',        110, 0, 0, '#,##0'),
    ('ct77', 'PR1', 12, 'ma_ck',        'Mã CK',            'Discount code',      60, 1, 1, ''),
    ('ct77', 'PR1', 13, 'pt_ck',        '% CK',             'Discount %',         50, 1, 0, '#,##0.##'),
    ('ct77', 'PR1', 14, 'ck_nt',        'Chiết khấu',       'Discount',          100, 1, 1, '#,##0.##'),
    ('ct77', 'PR1', 15, 'ck',           'Chiết khấu VND',   'Discount VND',      100, 1, 1, '#,##0'),
    ('ct77', 'PR1', 16, 'ck_nt2',       'Chiết khấu 2',     'Discount 2',        100, 1, 0, '#,##0.##'),
    ('ct77', 'PR1', 17, 'dvt_ck4',      'Cách tính CK 4',   'Discount 4 basis',   80, 1, 1, ''),
    ('ct77', 'PR1', 18, 'pt_ck4',       '% CK 4',           'Discount 4 %',       50, 1, 1, '#,##0.##'),
    ('ct77', 'PR1', 19, 'ck_nt4',       'Chiết khấu 4',     'Discount 4',        100, 1, 1, '#,##0.##'),
    ('ct77', 'PR1', 20, 'dvt_ck5',      'Cách tính CK 5',   'Discount 5 basis',   80, 1, 1, ''),
    ('ct77', 'PR1', 21, 'pt_ck5',       '% CK 5',           'Discount 5 %',       50, 1, 1, '#,##0.##'),
    ('ct77', 'PR1', 22, 'ck_nt5',       'Chiết khấu 5',     'Discount 5',        100, 1, 1, '#,##0.##'),
    ('ct77', 'PR1', 23, 'ma_thue',      'Mã thuế',          'VAT code',           60, 1, 1, ''),
    ('ct77', 'PR1', 24, 'thue_suat',    '% thuế',           'VAT %',              50, 1, 0, '#,##0.##'),
    ('ct77', 'PR1', 25, 'thue_nt',      'Thuế GTGT',        'VAT',               100, 1, 1, '#,##0.##'),
    ('ct77', 'PR1', 26, 'thue',         'Thuế GTGT VND',    'VAT VND',           100, 1, 0, '#,##0'),
    ('ct77', 'PR1', 27, 'ma_thue_nk',   'Mã thuế NK',       'Duty code',          70, 1, 1, ''),
    ('ct77', 'PR1', 28, 'thue_suat_nk', '% thuế NK',        'Duty %',             50, 1, 1, '#,##0.##'),
    ('ct77', 'PR1', 29, 'nk_nt',        'Thuế NK',          'Import duty',       100, 1, 1, '#,##0.##'),
    ('ct77', 'PR1', 30, 'nk',           'Thuế NK VND',      'Import duty VND',   100, 1, 1, '#,##0'),
    ('ct77', 'PR1', 31, 'cp_nt',        'Chi phí',          'Charges',           100, 1, 0, '#,##0.##'),
    ('ct77', 'PR1', 32, 'cp',           'Chi phí VND',      'Charges VND',       100, 1, 0, '#,##0'),
    ('ct77', 'PR1', 33, 'gia_nt0',      'Giá',              'Net price',         100, 1, 0, '#,##0.####'),
    ('ct77', 'PR1', 34, 'tien_nt0',     'Tiền hàng',        'Net amount',        110, 1, 0, '#,##0.##'),
    ('ct77', 'PR1', 35, 'gia0',         'Giá VND',          'Net price VND',     100, 1, 0, '#,##0'),
    ('ct77', 'PR1', 36, 'tien0',        'Tiền hàng VND',    'Net amount VND',    110, 1, 0, '#,##0'),
    ('ct77', 'PR1', 37, 'gia_nt',       'Giá vốn',          'Cost price',        100, 1, 0, '#,##0.####'),
    ('ct77', 'PR1', 38, 'tien_nt',      'Giá trị nhập kho', 'Stock value',       110, 1, 0, '#,##0.##'),
    ('ct77', 'PR1', 39, 'gia',          'Giá vốn VND',      'Cost price VND',    100, 0, 0, '#,##0'),
    ('ct77', 'PR1', 40, 'tien',         'Giá trị VND',      'Stock value VND',   110, 0, 0, '#,##0'),
    ('ct77', 'PR1', 41, 'tk_vt',        'TK vật tư',        'Stock account',      70, 1, 1, ''),
    ('ct77', 'PR1', 42, 'ma_vv',        'Vụ việc',          'Job',                70, 0, 1, ''),
    ('ct77', 'PR1', 43, 'so_ct_po1',    'Số đơn hàng',      'PO no.',             90, 1, 0, ''),
    ('ct77', 'PR1', 44, 'so_ct_hda',    'Số hợp đồng',      'Contract no.',       90, 1, 0, ''),
    ('ct77', 'PR1', 45, 'so_ct_pxc',    'Số phiếu xuất',    'Issue no.',          90, 1, 0, ''),
    ('ct77', 'PR1', 46, 'so_lenh_vc',   'Số lệnh VC',       'Transfer order no.', 90, 1, 0, ''),
    ('ct77', 'PR1', 47, 'so_ct_qc1',    'Số phiếu QC',      'QC no.',             90, 1, 0, ''),
    ('ct77', 'PR1', 48, 'dien_giai',    'Diễn giải',        'Description',       150, 1, 1, ''),

    ('ctcp', 'PR1', 1, 'ma_cp',      'Mã chi phí',  'Charge',      80, 1, 1, ''),
    ('ctcp', 'PR1', 2, 'ten_cp',     'Tên chi phí', 'Charge name', 200, 1, 0, ''),
    ('ctcp', 'PR1', 3, 'tien_cp_nt', 'Tiền',        'Amount',      110, 1, 1, '#,##0.##'),
    ('ctcp', 'PR1', 4, 'tien_cp',    'Tiền VND',    'Amount VND',  110, 1, 1, '#,##0'),

    ('ctck', 'PR1', 1, 'ma_loai_ck',  'Loại CK',     'Discount type', 80, 1, 1, ''),
    ('ctck', 'PR1', 2, 'ten_loai_ck', 'Tên loại CK', 'Type name',    200, 1, 0, ''),
    ('ctck', 'PR1', 3, 'pt_ck',       '% CK',        'Discount %',    60, 1, 1, '#,##0.##'),
    ('ctck', 'PR1', 4, 'tien_ck_nt',  'Tiền CK',     'Discount',     110, 1, 1, '#,##0.##'),
    ('ctck', 'PR1', 5, 'tien_ck',     'Tiền CK VND', 'Discount VND', 110, 1, 1, '#,##0'),
    ('ctck', 'PR1', 6, 'tk_no',       'TK nợ',       'Debit acc.',    70, 1, 1, ''),
    ('ctck', 'PR1', 7, 'tk_co',       'TK có',       'Credit acc.',   70, 1, 1, ''),

    ('ctlo', 'PR1',  1, 'ma_vt',     'Mã hàng',      'Item',          90, 1, 0, ''),
    ('ctlo', 'PR1',  2, 'ma_kho',    'Mã kho',       'Warehouse',     70, 1, 0, ''),
    ('ctlo', 'PR1',  3, 'ma_lo',     'Mã lô',        'Lot',           90, 1, 1, ''),
    ('ctlo', 'PR1',  4, 'ma_vi_tri', 'Vị trí',       'Bin',           70, 1, 1, ''),
    ('ctlo', 'PR1',  5, 'dvt',       'Đvt',          'Unit',          50, 1, 0, ''),
    ('ctlo', 'PR1',  6, 'so_luong',  'Số lượng',     'Quantity',      80, 1, 1, '#,##0.###'),
    ('ctlo', 'PR1',  7, 'ngay_sx',   'Ngày SX',      'Made on',       80, 1, 1, 'dd/MM/yyyy'),
    ('ctlo', 'PR1',  8, 'ngay_hhsd', 'Hạn sử dụng',  'Expires on',    80, 1, 1, 'dd/MM/yyyy'),
    ('ctlo', 'PR1',  9, 'po_khsx',   'KH sản xuất',  'Production plan', 90, 1, 0, ''),
    ('ctlo', 'PR1', 10, 'dau_tuan',  'Đầu tuần',     'Week',          70, 1, 0, ''),

    ('echarge', '',  1, 'ma_vt',       'Mã hàng',         'Item',             90, 1, 0, ''),
    ('echarge', '',  2, 'ten_vt',      'Tên hàng',        'Item name',       200, 1, 0, ''),
    ('echarge', '',  3, 'so_luong',    'Số lượng',        'Quantity',         80, 1, 0, '#,##0.###'),
    ('echarge', '',  4, 'weight',      'Trọng lượng',     'Weight',           80, 1, 0, '#,##0.###'),
    ('echarge', '',  5, 'volume',      'Thể tích',        'Volume',           80, 1, 0, '#,##0.######'),
    ('echarge', '',  6, 'tien_nt0',    'Tiền hàng',       'Net amount',      110, 1, 0, '#,##0.##'),
    ('echarge', '',  7, 'tien0',       'Tiền hàng VND',   'Net amount VND',  110, 1, 0, '#,##0'),
    ('echarge', '',  8, 'cp_vc_nt',    'CP vận chuyển',   'Freight',         110, 1, 1, '#,##0.##'),
    ('echarge', '',  9, 'cp_bh_nt',    'CP bảo hiểm',     'Insurance',       110, 1, 1, '#,##0.##'),
    ('echarge', '', 10, 'cp_khac_nt',  'CP khác',         'Other charges',   110, 1, 1, '#,##0.##'),
    ('echarge', '', 11, 'cp_vc',       'CP vận chuyển VND', 'Freight VND',   110, 1, 1, '#,##0'),
    ('echarge', '', 12, 'cp_bh',       'CP bảo hiểm VND', 'Insurance VND',   110, 1, 1, '#,##0'),
    ('echarge', '', 13, 'cp_khac',     'CP khác VND',     'Other charges VND', 110, 1, 1, '#,##0'),
    ('echarge', '', 14, 'cp_vc_nt2',   'cp_vc_nt2',       'cp_vc_nt2',         0, 0, 0, ''),
    ('echarge', '', 15, 'cp_bh_nt2',   'cp_bh_nt2',       'cp_bh_nt2',         0, 0, 0, ''),
    ('echarge', '', 16, 'cp_khac_nt2', 'cp_khac_nt2',     'cp_khac_nt2',       0, 0, 0, ''),
    ('echarge', '', 17, 'cp_vc2',      'cp_vc2',          'cp_vc2',            0, 0, 0, ''),
    ('echarge', '', 18, 'cp_bh2',      'cp_bh2',          'cp_bh2',            0, 0, 0, ''),
    ('echarge', '', 19, 'cp_khac2',    'cp_khac2',        'cp_khac2',          0, 0, 0, ''),

    ('PRTranPO1', '', 1, 'tag',       'Chọn',          'Pick',          40, 1, 1, ''),
    ('PRTranPO1', '', 2, 'so_ct',     'Số đơn hàng',   'PO no.',        90, 1, 0, ''),
    ('PRTranPO1', '', 3, 'ngay_ct',   'Ngày',          'Date',          80, 1, 0, 'dd/MM/yyyy'),
    ('PRTranPO1', '', 4, 'ma_kh',     'Nhà cung cấp',  'Supplier',      80, 1, 0, ''),
    ('PRTranPO1', '', 5, 'ten_kh',    'Tên nhà cung cấp', 'Supplier name', 200, 1, 0, ''),
    ('PRTranPO1', '', 6, 'ma_nt',     'Ngoại tệ',      'Currency',      60, 1, 0, ''),
    ('PRTranPO1', '', 7, 't_tt_nt',   'Tổng tiền',     'Total',        110, 1, 0, '#,##0.##'),
    ('PRTranPO1', '', 8, 'dien_giai', 'Diễn giải',     'Description',  200, 1, 0, ''),

    ('PRTranPO1CT', '',  1, 'tag',             'Chọn',          'Pick',          40, 1, 1, ''),
    ('PRTranPO1CT', '',  2, 'so_ct',           'Số đơn hàng',   'PO no.',        90, 1, 0, ''),
    ('PRTranPO1CT', '',  3, 'ngay_de_nghi_nh', 'Ngày nhận',     'Due on',        80, 1, 0, 'dd/MM/yyyy'),
    ('PRTranPO1CT', '',  4, 'ma_vt',           'Mã hàng',       'Item',          90, 1, 0, ''),
    ('PRTranPO1CT', '',  5, 'ten_vt',          'Tên hàng',      'Item name',    200, 1, 0, ''),
    ('PRTranPO1CT', '',  6, 'dvt',             'Đvt',           'Unit',          50, 1, 0, ''),
    ('PRTranPO1CT', '',  7, 'ma_kho',          'Mã kho',        'Warehouse',     70, 1, 0, ''),
    ('PRTranPO1CT', '',  8, 'sl_ke_hoach',     'SL kế hoạch',   'Planned',       80, 1, 0, '#,##0.###'),
    ('PRTranPO1CT', '',  9, 'sl_da_nhap',      'SL đã nhận',    'Received',      80, 1, 0, '#,##0.###'),
    ('PRTranPO1CT', '', 10, 'so_luong',        'SL nhận',       'To receive',    80, 1, 1, '#,##0.###'),
    ('PRTranPO1CT', '', 11, 'gia_nt',          'Giá',           'Price',        100, 1, 0, '#,##0.####'),
    ('PRTranPO1CT', '', 12, 'ln',              'ln',            'ln',             0, 0, 0, ''),
    ('PRTranPO1CT', '', 13, 'ln2',             'ln2',           'ln2',            0, 0, 0, ''),

    ('PRTranPXCCT', '', 1, 'tag',       'Chọn',          'Pick',        40, 1, 1, ''),
    ('PRTranPXCCT', '', 2, 'so_ct',     'Số phiếu xuất', 'Issue no.',   90, 1, 0, ''),
    ('PRTranPXCCT', '', 3, 'ma_vt',     'Mã hàng',       'Item',        90, 1, 0, ''),
    ('PRTranPXCCT', '', 4, 'ten_vt',    'Tên hàng',      'Item name',  200, 1, 0, ''),
    ('PRTranPXCCT', '', 5, 'dvt',       'Đvt',           'Unit',        50, 1, 0, ''),
    ('PRTranPXCCT', '', 6, 'ma_kho',    'Mã kho',        'Warehouse',   70, 1, 0, ''),
    ('PRTranPXCCT', '', 7, 'so_luong',  'Số lượng',      'Quantity',    80, 1, 1, '#,##0.###'),
    ('PRTranPXCCT', '', 8, 'gia_nt_ct', 'Giá',           'Price',      100, 1, 0, '#,##0.####'),

    ('POGetData', '', 1, 'tag',      'Chọn',      'Pick',        40, 1, 1, ''),
    ('POGetData', '', 2, 'so_ct',    'Số phiếu',  'Voucher no.', 90, 1, 0, ''),
    ('POGetData', '', 3, 'ma_vt',    'Mã hàng',   'Item',        90, 1, 0, ''),
    ('POGetData', '', 4, 'ten_vt',   'Tên hàng',  'Item name',  200, 1, 0, ''),
    ('POGetData', '', 5, 'dvt',      'Đvt',       'Unit',        50, 1, 0, ''),
    ('POGetData', '', 6, 'ma_kho',   'Mã kho',    'Warehouse',   70, 1, 0, ''),
    ('POGetData', '', 7, 'so_luong', 'Số lượng',  'Quantity',    80, 1, 1, '#,##0.###'),

    ('ItemSeri', '', 1, 'ma_vt',    'Mã hàng',    'Item',        90, 1, 0, ''),
    ('ItemSeri', '', 2, 'ten_vt',   'Tên hàng',   'Item name',  200, 1, 0, ''),
    ('ItemSeri', '', 3, 'dvt',      'Đvt',        'Unit',        50, 1, 0, ''),
    ('ItemSeri', '', 4, 'ma_kho',   'Mã kho',     'Warehouse',   70, 1, 0, ''),
    ('ItemSeri', '', 5, 'so_luong', 'Số lượng',   'Quantity',    80, 1, 0, '#,##0.###'),
    ('ItemSeri', '', 6, 't_opened', 'Còn thiếu',  'Missing',     80, 1, 0, '#,##0'),

    ('ItemSeriCt', '', 1, 'so_seri_vt', 'Số serial', 'Serial no.', 160, 1, 1, ''),
    ('ItemSeriCt', '', 2, 'ma_vt',      'Mã hàng',   'Item',        90, 1, 0, ''),
    ('ItemSeriCt', '', 3, 'ma_kho',     'Mã kho',    'Warehouse',   70, 1, 0, ''),

    ('ItemLo', '', 1, 'ma_vt',    'Mã hàng',   'Item',        90, 1, 0, ''),
    ('ItemLo', '', 2, 'ten_vt',   'Tên hàng',  'Item name',  200, 1, 0, ''),
    ('ItemLo', '', 3, 'dvt',      'Đvt',       'Unit',        50, 1, 0, ''),
    ('ItemLo', '', 4, 'ma_kho',   'Mã kho',    'Warehouse',   70, 1, 0, ''),
    ('ItemLo', '', 5, 'so_luong', 'Số lượng',  'Quantity',    80, 1, 0, '#,##0.###'),
    ('ItemLo', '', 6, 't_opened', 'Còn thiếu', 'Missing',     80, 1, 0, '#,##0.###'),

    ('ItemLoCt', '', 1, 'ma_lo',     'Mã lô',       'Lot',             90, 1, 1, ''),
    ('ItemLoCt', '', 2, 'ma_vi_tri', 'Vị trí',      'Bin',             70, 1, 1, ''),
    ('ItemLoCt', '', 3, 'so_luong',  'Số lượng',    'Quantity',        80, 1, 1, '#,##0.###'),
    ('ItemLoCt', '', 4, 'ngay_sx',   'Ngày SX',     'Made on',         80, 1, 1, 'dd/MM/yyyy'),
    ('ItemLoCt', '', 5, 'ngay_hhsd', 'Hạn sử dụng', 'Expires on',      80, 1, 1, 'dd/MM/yyyy'),
    ('ItemLoCt', '', 6, 'ngay_bdsd', 'Ngày BĐSD',   'Use from',        80, 1, 1, 'dd/MM/yyyy'),
    ('ItemLoCt', '', 7, 'po_khsx',   'KH sản xuất', 'Production plan', 90, 1, 1, ''),
    ('ItemLoCt', '', 8, 'dau_tuan',  'Đầu tuần',    'Week',            70, 1, 1, ''),

    ('PRTran2', '',  1, 'stt_rec',       'stt_rec',          'stt_rec',             0, 0, 0, ''),
    ('PRTran2', '',  2, 'ln',            'ln',               'ln',                  0, 0, 0, ''),
    ('PRTran2', '',  3, 'ma_vt',         'Mã hàng',          'Item',               90, 1, 0, ''),
    ('PRTran2', '',  4, 'ten_vt',        'Tên hàng',         'Item name',         200, 1, 0, ''),
    ('PRTran2', '',  5, 'dvt',           'Đvt',              'Unit',               50, 1, 0, ''),
    ('PRTran2', '',  6, 'so_luong',      'Số lượng',         'Quantity',           80, 1, 0, '#,##0.###'),
    ('PRTran2', '',  7, 'ma_nt',         'Ngoại tệ',         'Currency',           50, 1, 0, ''),
    ('PRTran2', '',  8, 'gia_mua_nt',    'Giá mua',          'Purchase price',    100, 1, 0, '#,##0.####'),
    ('PRTran2', '',  9, 'ma_bang_gia',   'Bảng giá',         'Price list',         60, 1, 0, ''),
    ('PRTran2', '', 10, 'gia_bang_gia',  'Giá bảng giá',     'List price',        100, 1, 0, '#,##0.####'),
    ('PRTran2', '', 11, 'cl_bang_gia',   'Chênh lệch',       'Difference',        100, 1, 0, '#,##0.####'),
    ('PRTran2', '', 12, 'so_ct_truoc',   'Phiếu nhập trước', 'Last receipt',       90, 1, 0, ''),
    ('PRTran2', '', 13, 'ngay_ct_truoc', 'Ngày nhập trước',  'Last receipt date',  80, 1, 0, 'dd/MM/yyyy'),
    ('PRTran2', '', 14, 'ma_kh_truoc',   'NCC trước',        'Last supplier',      80, 1, 0, ''),
    ('PRTran2', '', 15, 'gia_mua_truoc', 'Giá mua trước',    'Last price',        100, 1, 0, '#,##0.####'),
    ('PRTran2', '', 16, 'cl_mua_truoc',  'Chênh lệch',       'Difference',        100, 1, 0, '#,##0.####'),
    ('PRTran2', '', 17, 'gia_mua_min',   'Giá thấp nhất',    'Lowest price',      100, 1, 0, '#,##0.####'),
    ('PRTran2', '', 18, 'gia_mua_max',   'Giá cao nhất',     'Highest price',     100, 1, 0, '#,##0.####');

-------------------------------------------------------------------------------
-- Lookups
-------------------------------------------------------------------------------

INSERT INTO lookupdef (lookupid, table_name, key_field, name_field, name_field2, fields, where_default) VALUES
    ('dmkho',     'dmkho',     'ma_kho',      'ten_kho',      'ten_kho2',      'ma_kho,ten_kho,ma_dvcs', ''),
    ('dmkho2',    'dmkho',     'ma_kho',      'ten_kho',      'ten_kho2',      'ma_kho,ten_kho', ''),
    ('dmvt',      'dmvt',      'ma_vt',       'ten_vt',       'ten_vt2',       'ma_vt,ten_vt,dvt,part_no', ''),
    ('dmqddvt',   'dmqddvt',   'dvt',         'dvt',          'dvt',           'dvt,he_so', ''),
    ('dmmack',    'dmmack',    'ma_ck',       'ten_ck',       'ten_ck2',       'ma_ck,ten_ck,pt_ck', ''),
    ('dmthue',    'dmthue',    'ma_thue',     'ten_thue',     'ten_thue2',     'ma_thue,ten_thue,thue_suat', ''),
    ('dmthuenk',  'dmthuenk',  'ma_thue_nk',  'ten_thue_nk',  'ten_thue_nk2',  'ma_thue_nk,ten_thue_nk,thue_suat_nk', ''),
    ('dmloaick',  'dmloaick',  'ma_loai',     'ten_loai',     'ten_loai2',     'ma_loai,ten_loai', ''),
    ('dmhttt',    'dmhttt',    'ma_httt',     'ten_httt',     'ten_httt2',     'ma_httt,ten_httt', ''),
    ('dmtt',      'dmtt',      'ma_tt',       'ten_tt',       'ten_tt2',       'ma_tt,ten_tt,han_tt', ''),
    ('dmnx',      'dmnx',      'ma_nx',       'ten_nx',       'ten_nx2',       'ma_nx,ten_nx,tk,ten_tk', ''),
    ('dmgd',      'dmmagd',    'ma_gd',       'ten_gd',       'ten_gd2',       'ma_gd,ten_gd', 'status = ''1'''),
    ('dmkh',      'dmkh',      'ma_kh',       'ten_kh',       'ten_kh2',       'ma_kh,ten_kh,dia_chi,ma_so_thue', ''),
    ('dmdvcs',    'dmdvcs',    'ma_dvcs',     'ten_dvcs',     'ten_dvcs2',     'ma_dvcs,ten_dvcs', ''),
    ('dmbanggia', 'dmbanggia', 'ma_bang_gia', 'ten_bang_gia', 'ten_bang_gia2', 'ma_bang_gia,ten_bang_gia,ma_dvcs', 'active = 1'),
    ('dmnt',      'dmnt',      'ma_nt',       'ten_nt',       'ten_nt2',       'ma_nt,ten_nt', ''),
    ('dmtk',      'dmtk',      'tk',          'ten_tk',       'ten_tk2',       'tk,ten_tk', ''),
    ('dmlo',      'dmlo',      'ma_lo',       'ten_lo',       'ten_lo',        'ma_lo,ten_lo,ma_vt', ''),
    ('dmnvbh',    'dmnvbh',    'ma_nvbh',     'ten_nvbh',     'ten_nvbh2',     'ma_nvbh,ten_nvbh', '');

-------------------------------------------------------------------------------
-- Saved receipts (status '2'). Lines have no discount, charge or duty, so the net and cost
-- amounts equal the purchase amounts; t_tt = t_tien_mua + t_thue.
-------------------------------------------------------------------------------

INSERT INTO ph77 (stt_rec, ma_ct, ma_dvcs, status, so_ct, ngay_ct, ngay_lct, ma_gd,
                  ma_kh, ong_ba, dia_chi, dien_giai, ma_nx, ma_nvbh, ma_nt, ty_gia,
                  ma_httt, ma_tt, ngay_tt, ma_kho, ma_bang_gia,
                  t_so_luong, t_tien_mua_nt, t_tien_mua, t_tien_nt0, t_tien0,
                  t_thue_nt, t_thue, t_tien_nt, t_tien, t_tt_nt, t_tt,
                  user_id0, date0, time0, user_id2, date2, time2,
                  ten_kh, ten_nx, ten_gd, ten_nvbh, ten_httt, ten_tt)
VALUES
    ('PR10000000001', 'PR1', 'CTY', '2', lpad('1', 12), current_date - 20, current_date - 20, 1,
     'NCC01', 'Trần Văn Bình', '45 Lê Lợi, TP. Biên Hòa, Đồng Nai', 'Nhập thép tấm và thùng carton',
     '331', 'NV01', 'VND', 1,
     'CK', 'TT30', current_date + 10, 'K01', '01',
     150, 3100000, 3100000, 3100000, 3100000,
     310000, 310000, 3100000, 3100000, 3410000, 3410000,
     1, current_date - 20, current_date - 20, 1, current_date - 20, '09:15:00',
     'Công ty CP Thép Việt', 'Phải trả cho người bán', 'Nhập mua theo đơn hàng', 'Nguyễn Văn An',
     'Chuyển khoản', 'Thanh toán trong 30 ngày, giảm 2% nếu trả trong 10 ngày'),
    ('PR10000000002', 'PR1', 'CTY', '2', lpad('2', 12), current_date - 10, current_date - 10, 1,
     'NCC02', 'Phạm Thị Lan', '8 Kinh Dương Vương, Quận 6, TP. Hồ Chí Minh', 'Nhập thép tấm và sơn nhập khẩu',
     '331', 'NV01', 'USD', 24000,
     'CK', 'TT00', current_date - 10, 'K01', '01',
     220, 280, 6720000, 280, 6720000,
     28, 672000, 280, 6720000, 308, 7392000,
     1, current_date - 10, current_date - 10, 1, current_date - 10, '16:40:00',
     'Công ty TNHH Bao bì Sài Gòn', 'Phải trả cho người bán', 'Nhập mua theo đơn hàng', 'Nguyễn Văn An',
     'Chuyển khoản', 'Thanh toán ngay');

INSERT INTO ct77 (stt_rec, ln, ma_ct, ma_vt, ten_vt, dvt, he_so, tk_vt, ma_kho,
                  so_luong, so_luong1, gia_mua_nt, gia_mua, tien_mua_nt, tien_mua,
                  gia_nt0, gia0, tien_nt0, tien0, gia_nt, gia, tien_nt, tien,
                  ma_ck, ma_thue, thue_suat, thue_nt, thue, tk_thue, part_no)
VALUES
    ('PR10000000001', -32768, 'PR1', 'VT01', 'Thép tấm 2mm', 'KG', 1, '1521', 'K01',
     100, 100, 25000, 25000, 2500000, 2500000,
     25000, 25000, 2500000, 2500000, 25000, 25000, 2500000, 2500000,
     'CK00', '10', 10, 250000, 250000, '1331', ''),
    ('PR10000000001', -32760, 'PR1', 'VT02', 'Thùng carton 5 lớp', 'CAI', 1, '1561', 'K01',
     50, 50, 12000, 12000, 600000, 600000,
     12000, 12000, 600000, 600000, 12000, 12000, 600000, 600000,
     'CK00', '10', 10, 60000, 60000, '1331', '8934567000012'),
    ('PR10000000002', -32768, 'PR1', 'VT01', 'Thép tấm 2mm', 'KG', 1, '1521', 'K01',
     200, 200, 1.05, 25200, 210, 5040000,
     1.05, 25200, 210, 5040000, 1.05, 25200, 210, 5040000,
     'CK00', '10', 10, 21, 504000, '1331', ''),
    ('PR10000000002', -32760, 'PR1', 'VT03', 'Sơn chống gỉ', 'LIT', 1, '1521', 'KQC',
     20, 20, 3.5, 84000, 70, 1680000,
     3.5, 84000, 70, 1680000, 3.5, 84000, 70, 1680000,
     'CK00', '10', 10, 7, 168000, '1331', '');

SELECT setval('stt_rec_seq', 2);
UPDATE dmct SET so_ct = 2 WHERE ma_ct = 'PR1';

-- Stock of the saved receipts.
SELECT postpr('PR10000000001');
SELECT postpr('PR10000000002');

-------------------------------------------------------------------------------
-- Open source documents of supplier NCC01, two lines each
-------------------------------------------------------------------------------

-- Purchase order PO1 with its delivery plan, due today.
INSERT INTO ph94 (stt_rec, ma_ct, ma_dvcs, status, so_ct, ngay_ct, ma_kh, dia_chi, ong_ba,
                  ma_nvbh, ong_ba3, dia_chi3, ma_nt, ty_gia, loai_gia, cach_tinh_thue, cach_tinh_ck,
                  ma_bang_gia, dien_giai, ma_tt, ngay_tt, ma_httt,
                  t_so_luong, t_tien_mua_nt, t_tien_mua, t_thue_nt, t_thue, t_tt_nt, t_tt)
VALUES ('PO10000000001', 'PO1', 'CTY', '2', lpad('1', 12), current_date - 7, 'NCC01',
        '45 Lê Lợi, TP. Biên Hòa, Đồng Nai', 'Trần Văn Bình',
        'NV01', 'Lê Thị Hoa', 'Kho nguyên vật liệu, 12 Nguyễn Trãi, Quận 1', 'VND', 1, 0, 0, 0,
        '01', 'Đặt mua thép tấm và sơn chống gỉ', 'TT30', current_date + 23, 'CK',
        540, 15900000, 15900000, 1590000, 1590000, 17490000, 17490000);

INSERT INTO ct94 (stt_rec, ln, ma_ct, ma_vt, dvt, he_so, ma_kho, tk_vt, so_luong, sl_duyet,
                  gia_mua_nt, gia_mua, tien_mua_nt, tien_mua, ma_thue, thue_suat, thue_nt, thue,
                  ma_ck, qc_yn)
VALUES
    ('PO10000000001', 1, 'PO1', 'VT01', 'KG', 1, 'K01', '1521', 500, 500,
     25000, 25000, 12500000, 12500000, '10', 10, 1250000, 1250000, 'CK00', 0),
    ('PO10000000001', 2, 'PO1', 'VT03', 'LIT', 1, 'KQC', '1521', 40, 40,
     85000, 85000, 3400000, 3400000, '10', 10, 340000, 340000, 'CK00', 1);

INSERT INTO ctkhnh (stt_rec, ln, ln_item, so_ct, ma_vt, ngay_de_nghi_nh, so_luong) VALUES
    ('PO10000000001', 1, 1, lpad('1', 12), 'VT01', current_date, 500),
    ('PO10000000001', 2, 2, lpad('1', 12), 'VT03', current_date, 40);

-- Purchase contract HDA.
INSERT INTO ph81 (stt_rec, ma_ct, ma_dvcs, status, so_ct, ngay_ct, ma_kh, dien_giai, ma_nt, ty_gia)
VALUES ('HDA0000000001', 'HDA', 'CTY', '2', lpad('1', 12), current_date, 'NCC01',
        'Hợp đồng mua thép tấm và thùng carton', 'VND', 1);

INSERT INTO ct81 (stt_rec, ln, ma_ct, so_ct, ngay_ct, ma_vt, ten_vt, dvt, so_luong, gia_nt, tien_nt, tk_vt)
VALUES
    ('HDA0000000001', 1, 'HDA', lpad('1', 12), current_date, 'VT01', 'Thép tấm 2mm', 'KG',
     1000, 24500, 24500000, '1521'),
    ('HDA0000000001', 2, 'HDA', lpad('1', 12), current_date, 'VT02', 'Thùng carton 5 lớp', 'CAI',
     300, 12000, 3600000, '1561');

-- Internal issue PXC (ma_gd 2).
INSERT INTO ph86 (stt_rec, ma_ct, ma_dvcs, status, ma_gd, so_ct, ngay_ct, ma_kh, dia_chi,
                  ma_nvbh, ong_ba3, dia_chi3, dien_giai, ma_nt, ty_gia)
VALUES ('PXC0000000001', 'PXC', 'CTY', '2', 2, lpad('1', 12), current_date, 'NCC01',
        '45 Lê Lợi, TP. Biên Hòa, Đồng Nai', 'NV01', 'Lê Thị Hoa',
        'Kho nguyên vật liệu, 12 Nguyễn Trãi, Quận 1', 'Xuất thép và thùng carton gia công', 'VND', 1);

INSERT INTO ct86 (stt_rec, ln, ma_ct, ma_vt, dvt, he_so, ma_kho, so_luong, gia_nt, gia, tien_nt, tien,
                  ma_ck, pt_ck, ma_thue, thue_suat, tk_vt)
VALUES
    ('PXC0000000001', 1, 'PXC', 'VT01', 'KG', 1, 'K01', 80, 25000, 25000, 2000000, 2000000,
     'CK00', 0, '10', 10, '1521'),
    ('PXC0000000001', 2, 'PXC', 'VT02', 'CAI', 1, 'K01', 30, 12000, 12000, 360000, 360000,
     'CK00', 0, '10', 10, '1561');

-- Transfer order TO2 (ma_gd 1) for lines of the purchase order.
INSERT INTO ph96 (stt_rec, ma_ct, ma_dvcs, status, ma_gd, so_ct, ngay_ct, ma_kh, dia_chi,
                  ma_nvbh, ma_nt, ty_gia, stt_rec_po1, dien_giai)
VALUES ('TO20000000001', 'TO2', 'CTY', '1', 1, lpad('1', 12), current_date, 'NCC01',
        '45 Lê Lợi, TP. Biên Hòa, Đồng Nai', 'NV01', 'VND', 1, 'PO10000000001',
        'Vận chuyển hàng của đơn mua số 1');

INSERT INTO ct96 (stt_rec, ln, ma_ct, stt_rec_dh, so_dh, ln_dh, stt_rec_po1, ma_vt, dvt, ma_kho,
                  so_luong, gia_nt, tk_vt)
VALUES
    ('TO20000000001', 1, 'TO2', 'PO10000000001', lpad('1', 12), 1, 'PO10000000001', 'VT01', 'KG', 'K01',
     100, 25000, '1521'),
    ('TO20000000001', 2, 'TO2', 'PO10000000001', lpad('1', 12), 2, 'PO10000000001', 'VT03', 'LIT', 'KQC',
     10, 85000, '1521');

-- Quality check QC1.
INSERT INTO phqc (stt_rec, ma_ct, ma_dvcs, status, so_ct, ngay_ct, ma_kh, dia_chi, dien_giai)
VALUES ('QC10000000001', 'QC1', 'CTY', '1', lpad('1', 12), current_date, 'NCC01',
        '45 Lê Lợi, TP. Biên Hòa, Đồng Nai', 'Kiểm tra chất lượng sơn và thép tấm');

INSERT INTO ctqc (stt_rec, ln, ma_ct, ma_vt, dvt, ma_kho, so_luong, tk_vt)
VALUES
    ('QC10000000001', 1, 'QC1', 'VT03', 'LIT', 'KQC', 15, '1521'),
    ('QC10000000001', 2, 'QC1', 'VT01', 'KG', 'K01', 50, '1521');
