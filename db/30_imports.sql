-- Data the imports of lines from other vouchers need.

-- Grid layouts of the picker that fetches lines from an earlier voucher: the headers, and its
-- lines when the caller names no layout.
INSERT INTO griddef (gridid, ma_ct, stt, field, caption_v, caption_e, width, visible, editable, format) VALUES
    ('GetDataPH', '', 1, 'tag',       'Chọn',            'Pick',          40, 1, 1, ''),
    ('GetDataPH', '', 2, 'so_ct',     'Số chứng từ',     'Voucher no.',   90, 1, 0, ''),
    ('GetDataPH', '', 3, 'ngay_ct',   'Ngày',            'Date',          80, 1, 0, 'dd/MM/yyyy'),
    ('GetDataPH', '', 4, 'ma_kh',     'Nhà cung cấp',    'Supplier',      80, 1, 0, ''),
    ('GetDataPH', '', 5, 'ten_kh',    'Tên nhà cung cấp', 'Supplier name', 200, 1, 0, ''),
    ('GetDataPH', '', 6, 'dien_giai', 'Diễn giải',       'Description',  250, 1, 0, ''),

    ('GetDataCT', '', 1, 'tag',        'Chọn',       'Pick',         40, 1, 1, ''),
    ('GetDataCT', '', 2, 'so_ct',      'Số chứng từ', 'Voucher no.',  90, 1, 0, ''),
    ('GetDataCT', '', 3, 'ma_vt',      'Mã hàng',    'Item',         90, 1, 0, ''),
    ('GetDataCT', '', 4, 'ten_vt',     'Tên hàng',   'Item name',   200, 1, 0, ''),
    ('GetDataCT', '', 5, 'dvt',        'Đvt',        'Unit',         50, 1, 0, ''),
    ('GetDataCT', '', 6, 'sl_goc',     'SL chứng từ', 'Ordered',     80, 1, 0, '#,##0.###'),
    ('GetDataCT', '', 7, 'sl_da_nhap', 'SL đã nhận', 'Received',     80, 1, 0, '#,##0.###'),
    ('GetDataCT', '', 8, 'so_luong',   'SL nhận',    'To receive',   80, 1, 1, '#,##0.###'),
    ('GetDataCT', '', 9, 'gia_nt',     'Giá',        'Price',       100, 1, 0, '#,##0.####');

-- The quality check's lines name the purchase-order lines they check (the import prices them
-- from there and drops a line without one).
UPDATE ctqc SET stt_rec_dh = 'PO10000000001', so_dh = lpad('1', 12), ln_dh = 2
 WHERE stt_rec = 'QC10000000001' AND ln = 1 AND stt_rec_dh = '';
UPDATE ctqc SET stt_rec_dh = 'PO10000000001', so_dh = lpad('1', 12), ln_dh = 1
 WHERE stt_rec = 'QC10000000001' AND ln = 2 AND stt_rec_dh = '';

-- A second open purchase order of the same supplier, due today, so that the filter by order
-- number has one to leave out.
INSERT INTO ph94 (stt_rec, ma_ct, ma_dvcs, status, so_ct, ngay_ct, ma_kh, dia_chi, ong_ba,
                  ma_nt, ty_gia, dien_giai, ma_tt, ngay_tt, ma_httt,
                  t_so_luong, t_tien_mua_nt, t_tien_mua, t_thue_nt, t_thue, t_tt_nt, t_tt)
VALUES ('PO10000000002', 'PO1', 'CTY', '2', lpad('2', 12), current_date - 3, 'NCC01',
        '45 Lê Lợi, TP. Biên Hòa, Đồng Nai', 'Trần Văn Bình', 'VND', 1,
        'Đặt mua thùng carton', 'TT30', current_date + 27, 'CK',
        200, 2400000, 2400000, 240000, 240000, 2640000, 2640000);

INSERT INTO ct94 (stt_rec, ln, ma_ct, ma_vt, dvt, he_so, ma_kho, tk_vt, so_luong, sl_duyet,
                  gia_mua_nt, gia_mua, tien_mua_nt, tien_mua, ma_thue, thue_suat, thue_nt, thue,
                  ma_ck, qc_yn)
VALUES
    ('PO10000000002', 1, 'PO1', 'VT02', 'CAI', 1, 'K02', '1561', 120, 120,
     12000, 12000, 1440000, 1440000, '10', 10, 144000, 144000, 'CK00', 0),
    ('PO10000000002', 2, 'PO1', 'VT01', 'KG', 1, 'K01', '1521', 80, 80,
     12000, 12000, 960000, 960000, '10', 10, 96000, 96000, 'CK00', 0);

INSERT INTO ctkhnh (stt_rec, ln, ln_item, so_ct, ma_vt, ngay_de_nghi_nh, so_luong) VALUES
    ('PO10000000002', 1, 1, lpad('2', 12), 'VT02', current_date, 120),
    ('PO10000000002', 2, 2, lpad('2', 12), 'VT01', current_date, 80);
