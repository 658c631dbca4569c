-- Items kept by serial number and by lot, for the serial and lot details of the receipt lines.
-- (The grid layouts ItemSeri/ItemSeriCt/ItemLo/ItemLoCt, vouchertranssource and the option
-- M_WS_ID are in 03_seed.sql.)

INSERT INTO dmvt (ma_vt, ten_vt, ten_vt2, dvt, tk_vt, ma_kho, part_no, vt_ton_kho, gia_ton,
                  sua_tk_vt, lo_yn, seri_yn, qc_yn, weight, volume) VALUES
    ('VT04', 'Máy khoan cầm tay', 'Hand drill', 'CAI', '1561', 'K02', '', 1, 1, 0, 0, 1, 0, 2.1, 0.004),
    ('VT05', 'Keo dán epoxy', 'Epoxy glue', 'HOP', '1521', 'K01', '', 1, 1, 0, 1, 0, 0, 0.5, 0.0006);

INSERT INTO dmqddvt (ma_vt, dvt, he_so) VALUES
    ('VT04', 'CAI', 1),
    ('VT05', 'HOP', 1),
    ('VT05', 'THUNG', 24);

INSERT INTO dmlo (ma_vt, ma_lo, ten_lo, ngay_sx, ngay_hhsd) VALUES
    ('VT05', 'L2401', 'Lô 2401', current_date - 30, current_date + 335);

INSERT INTO dmgiabanct (ma_bang_gia, ma_vt, dvt, ma_kh, ma_nt, sl_tu, gia, ma_thue) VALUES
    ('01', 'VT04', 'CAI', '', 'VND', 0, 1450000, '10'),
    ('01', 'VT05', 'HOP', '', 'VND', 0, 65000, '10');
