-- Schema of the goods-receipt voucher (PR1, SysID PRTran).
-- Conventions: names in lower case; varchar NOT NULL DEFAULT ''; numeric and int DEFAULT 0;
-- dates nullable; status char(1); ma_gd integer; date2 timestamp; time2 the time of day, hh:mm:ss.
-- Lookup columns that the program joins in (ten_kh, ten_vt, ...) are plain nullable columns.

-------------------------------------------------------------------------------
-- Framework tables
-------------------------------------------------------------------------------

CREATE TABLE options (
    name varchar(32) PRIMARY KEY,
    val  varchar(256) NOT NULL DEFAULT ''
);

CREATE TABLE messages (
    sysid  varchar(16) NOT NULL,
    id     varchar(8)  NOT NULL,
    text_v varchar     NOT NULL DEFAULT '',
    text_e varchar     NOT NULL DEFAULT '',
    PRIMARY KEY (sysid, id)
);

CREATE TABLE sysmessages (
    id     varchar(8) PRIMARY KEY,
    text_v varchar NOT NULL DEFAULT '',
    text_e varchar NOT NULL DEFAULT ''
);

CREATE TABLE users (
    user_id   int PRIMARY KEY,
    user_name varchar(32) NOT NULL UNIQUE,
    password  varchar(32) NOT NULL DEFAULT '',   -- md5 hex of the password
    full_name varchar     NOT NULL DEFAULT '',
    ma_dvcs   varchar(16) NOT NULL DEFAULT '',   -- default unit
    is_admin  int DEFAULT 0
);

CREATE TABLE userrights (
    user_id  int NOT NULL,
    sysid    varchar(16) NOT NULL,
    r_read   int DEFAULT 0,
    r_add    int DEFAULT 0,
    r_edit   int DEFAULT 0,
    r_delete int DEFAULT 0,
    r_print  int DEFAULT 0,
    PRIMARY KEY (user_id, sysid)
);

CREATE TABLE userunits (
    user_id int NOT NULL,
    ma_dvcs varchar(16) NOT NULL,
    PRIMARY KEY (user_id, ma_dvcs)
);

CREATE TABLE dmct (
    ma_ct       varchar(3) PRIMARY KEY,
    ten_ct      varchar NOT NULL DEFAULT '',
    ten_ct2     varchar NOT NULL DEFAULT '',
    tieu_de_ct  varchar NOT NULL DEFAULT '',
    tieu_de_ct2 varchar NOT NULL DEFAULT '',
    so_lien     int DEFAULT 0,
    m_sl_ct0    int DEFAULT 0,     -- LIMIT of the first read
    m_ngay_ct   int DEFAULT 0,
    m_ph        varchar NOT NULL DEFAULT '',
    m_ct        varchar NOT NULL DEFAULT '',
    so_ct       int DEFAULT 0      -- last voucher number used
);

-- A new stt_rec is 'PR1' || lpad(nextval('stt_rec_seq')::text, 10, '0').
CREATE SEQUENCE stt_rec_seq;

CREATE TABLE griddef (
    gridid    varchar(32) NOT NULL,
    ma_ct     varchar(3)  NOT NULL DEFAULT '',
    stt       int DEFAULT 0,
    field     varchar(32) NOT NULL,
    caption_v varchar NOT NULL DEFAULT '',
    caption_e varchar NOT NULL DEFAULT '',
    width     int DEFAULT 0,
    visible   int DEFAULT 0,
    editable  int DEFAULT 0,
    format    varchar NOT NULL DEFAULT '',
    PRIMARY KEY (gridid, ma_ct, field)
);

CREATE TABLE lookupdef (
    lookupid      varchar(32) PRIMARY KEY,
    table_name    varchar NOT NULL DEFAULT '',
    key_field     varchar NOT NULL DEFAULT '',
    name_field    varchar NOT NULL DEFAULT '',
    name_field2   varchar NOT NULL DEFAULT '',
    fields        varchar NOT NULL DEFAULT '',   -- comma list shown in the picker
    where_default varchar NOT NULL DEFAULT ''
);

CREATE TABLE reports (
    sysid      varchar(16) NOT NULL,
    stt        int NOT NULL,
    rep_file   varchar NOT NULL DEFAULT '',
    rep_name_v varchar NOT NULL DEFAULT '',
    rep_name_e varchar NOT NULL DEFAULT '',
    PRIMARY KEY (sysid, stt)
);

-- Change log written by the voucher save; the insert is positional.
CREATE TABLE logdata (
    machine  varchar NOT NULL DEFAULT '',
    user_id  varchar NOT NULL DEFAULT '',
    old_data json,
    new_data json,
    log_date date,
    log_time time
);

-- Transaction types per voucher type.
CREATE TABLE dmmagd (
    ma_ct   varchar(3) NOT NULL,
    ma_gd   integer NOT NULL,
    ten_gd  varchar NOT NULL DEFAULT '',
    ten_gd2 varchar NOT NULL DEFAULT '',
    status  char(1) NOT NULL DEFAULT '1',   -- '1' active
    PRIMARY KEY (ma_ct, ma_gd)
);

-- Status names per voucher type.
CREATE TABLE dmttct (
    ma_ct       varchar(3) NOT NULL,
    status      char(1) NOT NULL,
    statusname  varchar NOT NULL DEFAULT '',
    statusname2 varchar NOT NULL DEFAULT '',
    PRIMARY KEY (ma_ct, status)
);

-- Databases (option M_WS_ID) allowed to transfer the vouchers of a unit.
CREATE TABLE vouchertranssource (
    ma_dvcs  varchar(16) NOT NULL,
    db_ws_id varchar(16) NOT NULL,
    PRIMARY KEY (ma_dvcs, db_ws_id)
);

-------------------------------------------------------------------------------
-- Master tables
-------------------------------------------------------------------------------

CREATE TABLE dmdvcs (
    ma_dvcs    varchar(16) PRIMARY KEY,
    ten_dvcs   varchar NOT NULL DEFAULT '',
    ten_dvcs2  varchar NOT NULL DEFAULT '',
    dia_chi    varchar NOT NULL DEFAULT '',
    ma_so_thue varchar(32) NOT NULL DEFAULT ''
);

CREATE TABLE dmnt (
    ma_nt   varchar(3) PRIMARY KEY,
    ten_nt  varchar NOT NULL DEFAULT '',
    ten_nt2 varchar NOT NULL DEFAULT ''
);

CREATE TABLE dmtk (
    tk      varchar(16) PRIMARY KEY,
    ten_tk  varchar NOT NULL DEFAULT '',
    ten_tk2 varchar NOT NULL DEFAULT ''
);

-- Customers, suppliers (cc_yn = 1) and employees (nv_yn = 1).
CREATE TABLE dmkh (
    ma_kh      varchar(16) PRIMARY KEY,
    ten_kh     varchar NOT NULL DEFAULT '',
    ten_kh2    varchar NOT NULL DEFAULT '',
    dia_chi    varchar NOT NULL DEFAULT '',
    ong_ba     varchar NOT NULL DEFAULT '',
    ma_so_thue varchar(32) NOT NULL DEFAULT '',
    dien_thoai varchar(32) NOT NULL DEFAULT '',
    cc_yn      int DEFAULT 0,
    nv_yn      int DEFAULT 0
);

-- Buyers; codes are kept equal to the dmkh employees (nv_yn = 1).
CREATE TABLE dmnvbh (
    ma_nvbh   varchar(16) PRIMARY KEY,
    ten_nvbh  varchar NOT NULL DEFAULT '',
    ten_nvbh2 varchar NOT NULL DEFAULT ''
);

CREATE TABLE dmkho (
    ma_kho     varchar(16) PRIMARY KEY,
    ten_kho    varchar NOT NULL DEFAULT '',
    ten_kho2   varchar NOT NULL DEFAULT '',
    ma_dvcs    varchar(16) NOT NULL DEFAULT '',
    ds_ma_dvcs varchar NOT NULL DEFAULT '',   -- comma list of units using the warehouse
    cho_qc     int DEFAULT 0                  -- 1 = goods waiting for quality control
);

CREATE TABLE dmvt (
    ma_vt      varchar(16) PRIMARY KEY,
    ten_vt     varchar NOT NULL DEFAULT '',
    ten_vt2    varchar NOT NULL DEFAULT '',
    dvt        varchar(16) NOT NULL DEFAULT '',   -- base unit
    tk_vt      varchar(16) NOT NULL DEFAULT '',
    ma_kho     varchar(16) NOT NULL DEFAULT '',   -- default warehouse
    part_no    varchar(32) NOT NULL DEFAULT '',
    vt_ton_kho int DEFAULT 0,                     -- 1 = stock item
    gia_ton    int DEFAULT 0,                     -- costing method
    sua_tk_vt  int DEFAULT 0,
    lo_yn      int DEFAULT 0,                     -- 1 = lot tracked
    seri_yn    int DEFAULT 0,                     -- 1 = serial tracked
    qc_yn      int DEFAULT 0,                     -- 1 = received into a QC warehouse
    weight     numeric DEFAULT 0,
    volume     numeric DEFAULT 0
);

-- Units of measure of an item; he_so converts to the base unit.
CREATE TABLE dmqddvt (
    ma_vt varchar(16) NOT NULL,
    dvt   varchar(16) NOT NULL,
    he_so numeric DEFAULT 0,
    PRIMARY KEY (ma_vt, dvt)
);

CREATE TABLE dmlo (
    ma_vt     varchar(16) NOT NULL,
    ma_lo     varchar(32) NOT NULL,
    ten_lo    varchar NOT NULL DEFAULT '',
    ngay_sx   date,
    ngay_hhsd date,
    PRIMARY KEY (ma_vt, ma_lo)
);

CREATE TABLE dmbarcode (
    part_no varchar(32) PRIMARY KEY,
    ma_vt   varchar(16) NOT NULL DEFAULT ''
);

-- Line discount codes.
CREATE TABLE dmmack (
    ma_ck   varchar(16) PRIMARY KEY,
    ten_ck  varchar NOT NULL DEFAULT '',
    ten_ck2 varchar NOT NULL DEFAULT '',
    pt_ck   numeric DEFAULT 0
);

-- VAT codes.
CREATE TABLE dmthue (
    ma_thue    varchar(16) PRIMARY KEY,
    ten_thue   varchar NOT NULL DEFAULT '',
    ten_thue2  varchar NOT NULL DEFAULT '',
    thue_suat  numeric DEFAULT 0,
    tk_thue_co varchar(16) NOT NULL DEFAULT ''
);

-- Import duty codes.
CREATE TABLE dmthuenk (
    ma_thue_nk   varchar(16) PRIMARY KEY,
    ten_thue_nk  varchar NOT NULL DEFAULT '',
    ten_thue_nk2 varchar NOT NULL DEFAULT '',
    thue_suat_nk numeric DEFAULT 0,
    tk_thue_nk   varchar(16) NOT NULL DEFAULT ''
);

-- Header discount types.
CREATE TABLE dmloaick (
    ma_loai   varchar(16) PRIMARY KEY,
    ten_loai  varchar NOT NULL DEFAULT '',
    ten_loai2 varchar NOT NULL DEFAULT '',
    loai_ck   int DEFAULT 0,
    loai_ck2  int DEFAULT 0,
    loai_ck3  int DEFAULT 0,
    tk_no     varchar(16) NOT NULL DEFAULT '',
    tk_co     varchar(16) NOT NULL DEFAULT ''
);

-- Charge types. loai_cp: 1 freight, 2 insurance, 3 other.
-- loai_pb (allocation basis): 1 quantity, 2 weight, 3 volume, 4 value.
CREATE TABLE dmcp (
    ma_loai varchar(16) PRIMARY KEY,
    ten_cp  varchar NOT NULL DEFAULT '',
    ten_cp2 varchar NOT NULL DEFAULT '',
    loai_cp int DEFAULT 0,
    loai_pb int DEFAULT 0
);

-- Payment terms: due in han_tt days; pt_gg % off when paid within han_tt_gg days.
CREATE TABLE dmtt (
    ma_tt     varchar(16) PRIMARY KEY,
    ten_tt    varchar NOT NULL DEFAULT '',
    ten_tt2   varchar NOT NULL DEFAULT '',
    han_tt    int DEFAULT 0,
    pt_gg     numeric DEFAULT 0,
    han_tt_gg int DEFAULT 0
);

-- Payment methods.
CREATE TABLE dmhttt (
    ma_httt   varchar(16) PRIMARY KEY,
    ten_httt  varchar NOT NULL DEFAULT '',
    ten_httt2 varchar NOT NULL DEFAULT ''
);

-- Offset accounts of the voucher header; tk equals ma_nx.
CREATE TABLE dmnx (
    ma_nx   varchar(16) PRIMARY KEY,
    ten_nx  varchar NOT NULL DEFAULT '',
    ten_nx2 varchar NOT NULL DEFAULT '',
    tk      varchar(16) NOT NULL DEFAULT '',
    ten_tk  varchar NOT NULL DEFAULT ''
);

-- Price lists. loai_bang_gia: 1 purchase, 2 sale.
-- loai_bang_gia2: 1 reference prices, 2 agreed prices (edited from the price comparison).
CREATE TABLE dmbanggia (
    ma_bang_gia    varchar(16) PRIMARY KEY,
    ten_bang_gia   varchar NOT NULL DEFAULT '',
    ten_bang_gia2  varchar NOT NULL DEFAULT '',
    ma_dvcs        varchar(16) NOT NULL DEFAULT '',
    loai_bang_gia  int DEFAULT 0,
    loai_bang_gia2 int DEFAULT 0,
    active         int DEFAULT 0
);

-- Price list lines: price gia in currency ma_nt for one unit dvt of the item,
-- from quantity sl_tu up; ma_kh '' = any supplier.
CREATE TABLE dmgiabanct (
    ma_bang_gia varchar(16) NOT NULL,
    ma_vt       varchar(16) NOT NULL,
    dvt         varchar(16) NOT NULL DEFAULT '',
    ma_kh       varchar(16) NOT NULL DEFAULT '',
    ma_nt       varchar(3)  NOT NULL DEFAULT '',
    sl_tu       numeric NOT NULL DEFAULT 0,
    gia         numeric DEFAULT 0,
    ma_thue     varchar(16) NOT NULL DEFAULT '',
    PRIMARY KEY (ma_bang_gia, ma_vt, dvt, ma_kh, ma_nt, sl_tu)
);

-- Voucher defaults per voucher type and unit.
CREATE TABLE dmctdf (
    ma_ct      varchar(3)  NOT NULL,
    ma_dvcs    varchar(16) NOT NULL,
    ma_kho     varchar(16) NOT NULL DEFAULT '',
    ma_nx      varchar(16) NOT NULL DEFAULT '',
    ma_ck      varchar(16) NOT NULL DEFAULT '',
    ma_thue    varchar(16) NOT NULL DEFAULT '',
    check_seri int DEFAULT 0,
    PRIMARY KEY (ma_ct, ma_dvcs)
);

-------------------------------------------------------------------------------
-- Goods receipt: ph77 header, ct77 lines and the shared child tables
-------------------------------------------------------------------------------

CREATE TABLE ph77 (
    stt_rec         varchar(13) PRIMARY KEY,
    ma_ct           varchar(3)  NOT NULL DEFAULT '',
    ma_dvcs         varchar(16) NOT NULL DEFAULT '',
    status          char(1)     NOT NULL DEFAULT '0',
    so_ct           varchar(12) NOT NULL DEFAULT '',
    ngay_ct         date,
    ngay_lct        date,
    ma_gd           integer DEFAULT 0,
    ma_kh           varchar(16) NOT NULL DEFAULT '',
    ong_ba          varchar NOT NULL DEFAULT '',
    dia_chi         varchar NOT NULL DEFAULT '',
    dien_giai       varchar NOT NULL DEFAULT '',
    dien_giai2      varchar NOT NULL DEFAULT '',
    ma_nx           varchar(16) NOT NULL DEFAULT '',
    ma_nvbh         varchar(16) NOT NULL DEFAULT '',
    ma_nt           varchar(3)  NOT NULL DEFAULT '',
    ty_gia          numeric DEFAULT 0,
    ma_kh2          varchar(16) NOT NULL DEFAULT '',
    ong_ba2         varchar NOT NULL DEFAULT '',
    dia_chi2        varchar NOT NULL DEFAULT '',
    ma_so_thue2     varchar(32) NOT NULL DEFAULT '',
    ong_ba3         varchar NOT NULL DEFAULT '',
    dia_chi3        varchar NOT NULL DEFAULT '',
    ma_httt         varchar(16) NOT NULL DEFAULT '',
    ma_tt           varchar(16) NOT NULL DEFAULT '',
    ngay_tt         date,
    pt_tt_ck        numeric DEFAULT 0,
    ngay_tt_ck      date,
    ma_kho          varchar(16) NOT NULL DEFAULT '',
    ngay_nh         date,
    thoi_gian_ch    date,
    ngay_de_nghi_nh date,
    ngay_hua_nh     date,
    ma_htvc         varchar(16) NOT NULL DEFAULT '',
    ghi_chu_ncc     varchar NOT NULL DEFAULT '',
    loai_gia        int DEFAULT 0,
    cach_tinh_thue  int DEFAULT 0,
    cach_tinh_ck    int DEFAULT 0,
    cach_tinh_gv    int DEFAULT 0,
    ma_bang_gia     varchar(16) NOT NULL DEFAULT '',
    stt_rec_dh      varchar(13) NOT NULL DEFAULT '',
    so_dh           varchar(12) NOT NULL DEFAULT '',
    stt_rec_vc      varchar(13) NOT NULL DEFAULT '',
    so_lenh_vc      varchar(12) NOT NULL DEFAULT '',
    t_so_luong      numeric DEFAULT 0,
    t_tien_mua_nt   numeric DEFAULT 0,
    t_tien_mua      numeric DEFAULT 0,
    t_tien_nt0      numeric DEFAULT 0,
    t_tien0         numeric DEFAULT 0,
    t_ck_nt         numeric DEFAULT 0,
    t_ck            numeric DEFAULT 0,
    t_thue_nt       numeric DEFAULT 0,
    t_thue          numeric DEFAULT 0,
    t_cp_nt         numeric DEFAULT 0,
    t_cp            numeric DEFAULT 0,
    t_nk_nt         numeric DEFAULT 0,
    t_nk            numeric DEFAULT 0,
    t_tien_nt       numeric DEFAULT 0,
    t_tien          numeric DEFAULT 0,
    t_tt_nt         numeric DEFAULT 0,
    t_tt            numeric DEFAULT 0,
    user_id0        integer DEFAULT 0,
    date0           timestamp,
    time0           timestamp,
    user_id2        integer DEFAULT 0,
    date2           timestamp,
    time2           varchar(8),
    -- joined from dmkh, dmkh (ma_kh2), dmnvbh, dmnx, dmmagd, dmhttt, dmtt
    ten_kh          varchar DEFAULT '',
    ten_kh2         varchar DEFAULT '',
    ten_nvbh        varchar DEFAULT '',
    ten_nx          varchar DEFAULT '',
    ten_gd          varchar DEFAULT '',
    ten_httt        varchar DEFAULT '',
    ten_tt          varchar DEFAULT ''
);

CREATE INDEX ph77_ngay_ct ON ph77 (ngay_ct, so_ct);

CREATE TABLE ct77 (
    stt_rec         varchar(13) NOT NULL,
    ln              integer NOT NULL,
    ma_ct           varchar(3)  NOT NULL DEFAULT '',
    ma_vt           varchar(16) NOT NULL DEFAULT '',
    dvt             varchar(16) NOT NULL DEFAULT '',
    he_so           numeric DEFAULT 0,
    tk_vt           varchar(16) NOT NULL DEFAULT '',
    ma_kho          varchar(16) NOT NULL DEFAULT '',
    ma_lo           varchar(32) NOT NULL DEFAULT '',
    ma_vv           varchar(16) NOT NULL DEFAULT '',
    so_luong        numeric DEFAULT 0,
    so_luong1       numeric DEFAULT 0,      -- so_luong * he_so
    gia_mua_nt      numeric DEFAULT 0,
    gia_mua         numeric DEFAULT 0,
    tien_mua_nt     numeric DEFAULT 0,
    tien_mua        numeric DEFAULT 0,
    gia_nt0         numeric DEFAULT 0,
    gia0            numeric DEFAULT 0,
    tien_nt0        numeric DEFAULT 0,
    tien0           numeric DEFAULT 0,
    gia_nt          numeric DEFAULT 0,
    gia             numeric DEFAULT 0,
    tien_nt         numeric DEFAULT 0,
    tien            numeric DEFAULT 0,
    ma_ck           varchar(16) NOT NULL DEFAULT '',
    pt_ck           numeric DEFAULT 0,
    ck_nt           numeric DEFAULT 0,
    ck              numeric DEFAULT 0,
    pt_ck2          numeric DEFAULT 0,
    ck_nt2          numeric DEFAULT 0,
    ck2             numeric DEFAULT 0,
    pt_ck3          numeric DEFAULT 0,
    ck_nt3          numeric DEFAULT 0,
    ck3             numeric DEFAULT 0,
    dvt_ck4         varchar(1) NOT NULL DEFAULT '',
    pt_ck4          numeric DEFAULT 0,
    ck_nt4          numeric DEFAULT 0,
    ck4             numeric DEFAULT 0,
    dvt_ck5         varchar(1) NOT NULL DEFAULT '',
    pt_ck5          numeric DEFAULT 0,
    ck_nt5          numeric DEFAULT 0,
    ck5             numeric DEFAULT 0,
    ma_thue         varchar(16) NOT NULL DEFAULT '',
    thue_suat       numeric DEFAULT 0,
    thue_nt         numeric DEFAULT 0,
    thue            numeric DEFAULT 0,
    tk_thue         varchar(16) NOT NULL DEFAULT '',
    ma_thue_nk      varchar(16) NOT NULL DEFAULT '',
    thue_suat_nk    numeric DEFAULT 0,
    nk_nt           numeric DEFAULT 0,
    nk              numeric DEFAULT 0,
    tk_thue_nk      varchar(16) NOT NULL DEFAULT '',
    cp_vc_nt        numeric DEFAULT 0,
    cp_vc           numeric DEFAULT 0,
    cp_bh_nt        numeric DEFAULT 0,
    cp_bh           numeric DEFAULT 0,
    cp_khac_nt      numeric DEFAULT 0,
    cp_khac         numeric DEFAULT 0,
    cp_nt           numeric DEFAULT 0,
    cp              numeric DEFAULT 0,
    -- link to the purchase order (ph94/ct94) and its delivery plan line (ctkhnh)
    stt_rec_po1     varchar(13) NOT NULL DEFAULT '',
    so_ct_po1       varchar(12) NOT NULL DEFAULT '',
    ln_po1          integer DEFAULT 0,      -- ct94.ln = ctkhnh.ln_item
    ln_po12         integer DEFAULT 0,      -- ctkhnh.ln
    stt_rec_dh      varchar(13) NOT NULL DEFAULT '',
    so_dh           varchar(12) NOT NULL DEFAULT '',
    ln_dh           integer DEFAULT 0,
    ln_dh2          integer DEFAULT 0,
    -- link to the purchase contract (ph81/ct81)
    stt_rec_hda     varchar(13) NOT NULL DEFAULT '',
    ln_hda          integer DEFAULT 0,
    so_ct_hda       varchar(12) NOT NULL DEFAULT '',
    ngay_ct_hda     date,
    -- link to the internal issue (ph86/ct86)
    stt_rec_pxc     varchar(13) NOT NULL DEFAULT '',
    ln_pxc          integer DEFAULT 0,
    so_ct_pxc       varchar(12) NOT NULL DEFAULT '',
    -- link to the transfer order (ph96/ct96)
    stt_rec_vc      varchar(13) NOT NULL DEFAULT '',
    ln_vc           integer DEFAULT 0,
    so_lenh_vc      varchar(12) NOT NULL DEFAULT '',
    -- link to the quality check (phqc/ctqc)
    stt_rec_qc1     varchar(13) NOT NULL DEFAULT '',
    ln_qc1          integer DEFAULT 0,
    so_ct_qc1       varchar(12) NOT NULL DEFAULT '',
    loai_vt_xuat    varchar(16) NOT NULL DEFAULT '',
    po_khsx         varchar(32) NOT NULL DEFAULT '',
    dau_tuan        varchar(32) NOT NULL DEFAULT '',
    muc_dich_sd     varchar NOT NULL DEFAULT '',
    dien_giai       varchar NOT NULL DEFAULT '',
    ngay_de_nghi_nh date,
    so_ct_dhb       varchar(32) NOT NULL DEFAULT '',
    -- joined from dmvt
    ten_vt          varchar DEFAULT '',
    gia_ton         int DEFAULT 0,
    sua_tk_vt       int DEFAULT 0,
    weight          numeric DEFAULT 0,
    volume          numeric DEFAULT 0,
    lo_yn           int DEFAULT 0,
    part_no         varchar(32) DEFAULT '',
    PRIMARY KEY (stt_rec, ln)
);

CREATE INDEX ct77_po1 ON ct77 (stt_rec_po1, ln_po1, ln_po12);
CREATE INDEX ct77_vc ON ct77 (stt_rec_vc, ln_vc);
CREATE INDEX ct77_qc1 ON ct77 (stt_rec_qc1, ln_qc1);

-- Charges of a voucher (shared by all voucher types; stt_rec is unique across them).
CREATE TABLE ctcp30 (
    stt_rec    varchar(13) NOT NULL,
    ln         integer NOT NULL,
    ma_ct      varchar(3)  NOT NULL DEFAULT '',
    ma_cp      varchar(16) NOT NULL DEFAULT '',   -- dmcp.ma_loai
    tien_cp_nt numeric DEFAULT 0,
    tien_cp    numeric DEFAULT 0,
    ten_cp     varchar DEFAULT '',                -- joined from dmcp
    PRIMARY KEY (stt_rec, ln)
);

-- Header discounts of a voucher (shared).
CREATE TABLE ctck30 (
    stt_rec     varchar(13) NOT NULL,
    ln          integer NOT NULL,
    ma_ct       varchar(3)  NOT NULL DEFAULT '',
    ma_loai_ck  varchar(16) NOT NULL DEFAULT '',
    ten_loai_ck varchar NOT NULL DEFAULT '',
    loai_ck     int DEFAULT 0,
    loai_ck2    int DEFAULT 0,
    loai_ck3    int DEFAULT 0,
    ma_ck       varchar(16) NOT NULL DEFAULT '',
    ma_vt       varchar(16) NOT NULL DEFAULT '',
    pt_ck       numeric DEFAULT 0,
    tien_ck_nt  numeric DEFAULT 0,
    tien_ck     numeric DEFAULT 0,
    tk_no       varchar(16) NOT NULL DEFAULT '',
    tk_co       varchar(16) NOT NULL DEFAULT '',
    PRIMARY KEY (stt_rec, ln)
);

-- Lots of the voucher lines (shared); ln_item is the ln of the line; nxt 1 receipt, 2 issue.
CREATE TABLE ctlo (
    stt_rec   varchar(13) NOT NULL,
    ln_item   integer NOT NULL,
    ln        integer NOT NULL,
    nxt       int DEFAULT 0,
    ma_ct     varchar(3)  NOT NULL DEFAULT '',
    ma_gd     integer DEFAULT 0,
    ngay_ct   date,
    so_ct     varchar(12) NOT NULL DEFAULT '',
    ma_kh     varchar(16) NOT NULL DEFAULT '',
    ten_kh    varchar NOT NULL DEFAULT '',
    ma_nt     varchar(3)  NOT NULL DEFAULT '',
    ty_gia    numeric DEFAULT 0,
    ngay_nhap date,
    lo_yn     int DEFAULT 0,
    ma_kho    varchar(16) NOT NULL DEFAULT '',
    ma_vt     varchar(16) NOT NULL DEFAULT '',
    ma_lo     varchar(32) NOT NULL DEFAULT '',
    ma_vi_tri varchar(16) NOT NULL DEFAULT '',
    po_khsx   varchar(32) NOT NULL DEFAULT '',
    dau_tuan  varchar(32) NOT NULL DEFAULT '',
    dvt       varchar(16) NOT NULL DEFAULT '',
    he_so     numeric DEFAULT 0,
    so_luong  numeric DEFAULT 0,
    gia_nt    numeric DEFAULT 0,
    gia       numeric DEFAULT 0,
    tien_nt   numeric DEFAULT 0,
    tien      numeric DEFAULT 0,
    ngay_bdsd date,
    ngay_hhsd date,
    ngay_sx   date,
    PRIMARY KEY (stt_rec, ln_item, ln)
);

-- Serial numbers of the voucher lines (shared); one row per unit.
CREATE TABLE ctserial (
    stt_rec    varchar(13) NOT NULL,
    ln_item    integer NOT NULL,
    ln         integer NOT NULL,
    nxt        int DEFAULT 0,
    ma_gd      integer DEFAULT 0,
    ma_dvcs    varchar(16) NOT NULL DEFAULT '',
    ma_kh      varchar(16) NOT NULL DEFAULT '',
    ma_ct      varchar(3)  NOT NULL DEFAULT '',
    so_ct      varchar(12) NOT NULL DEFAULT '',
    ngay_ct    date,
    so_luong   numeric DEFAULT 0,
    ma_vt      varchar(16) NOT NULL DEFAULT '',
    dvt        varchar(16) NOT NULL DEFAULT '',
    ma_kho     varchar(16) NOT NULL DEFAULT '',
    so_seri_vt varchar(64) NOT NULL DEFAULT '',
    PRIMARY KEY (stt_rec, ln_item, ln)
);

-- Bin locations of the voucher lines (shared).
CREATE TABLE ctvitri (
    stt_rec   varchar(13) NOT NULL,
    ln_item   integer NOT NULL,
    ln        integer NOT NULL,
    nxt       int DEFAULT 0,
    ma_ct     varchar(3)  NOT NULL DEFAULT '',
    ma_vt     varchar(16) NOT NULL DEFAULT '',
    ma_kho    varchar(16) NOT NULL DEFAULT '',
    ma_vi_tri varchar(16) NOT NULL DEFAULT '',
    so_luong  numeric DEFAULT 0,
    PRIMARY KEY (stt_rec, ln_item, ln)
);

-- Stock ledger: one row per posted stock line of a voucher (postpr writes the PR1 rows).
-- so_luong is in the base unit of the item; nxt 1 receipt, 2 issue.
CREATE TABLE ct70 (
    stt_rec  varchar(13) NOT NULL,
    ln       integer NOT NULL,
    ma_ct    varchar(3)  NOT NULL DEFAULT '',
    ngay_ct  date,
    so_ct    varchar(12) NOT NULL DEFAULT '',
    ma_dvcs  varchar(16) NOT NULL DEFAULT '',
    ma_kh    varchar(16) NOT NULL DEFAULT '',
    ma_kho   varchar(16) NOT NULL DEFAULT '',
    ma_vt    varchar(16) NOT NULL DEFAULT '',
    ma_lo    varchar(32) NOT NULL DEFAULT '',
    nxt      int DEFAULT 0,
    so_luong numeric DEFAULT 0,
    ma_nt    varchar(3)  NOT NULL DEFAULT '',
    tien_nt  numeric DEFAULT 0,
    tien     numeric DEFAULT 0,
    PRIMARY KEY (stt_rec, ln)
);

CREATE INDEX ct70_vt_kho ON ct70 (ma_vt, ma_kho, ngay_ct);

-------------------------------------------------------------------------------
-- Other vouchers the receipt imports from or checks
-------------------------------------------------------------------------------

-- Purchase order (PO1). Statuses: '2' open, '3' partly received, '4' received.
-- No ten_kh / ma_so_thue here: the import reads them from dmkh next to a.*.
CREATE TABLE ph94 (
    stt_rec        varchar(13) PRIMARY KEY,
    ma_ct          varchar(3)  NOT NULL DEFAULT '',
    ma_dvcs        varchar(16) NOT NULL DEFAULT '',
    status         char(1)     NOT NULL DEFAULT '0',
    so_ct          varchar(12) NOT NULL DEFAULT '',
    ngay_ct        date,
    ma_kh          varchar(16) NOT NULL DEFAULT '',
    dia_chi        varchar NOT NULL DEFAULT '',
    ong_ba         varchar NOT NULL DEFAULT '',
    ma_bp          varchar(16) NOT NULL DEFAULT '',
    ma_nvbh        varchar(16) NOT NULL DEFAULT '',
    ong_ba3        varchar NOT NULL DEFAULT '',
    dia_chi3       varchar NOT NULL DEFAULT '',
    ma_nt          varchar(3)  NOT NULL DEFAULT '',
    ty_gia         numeric DEFAULT 0,
    ma_kh2         varchar(16) NOT NULL DEFAULT '',
    ten_kh2        varchar NOT NULL DEFAULT '',
    dia_chi2       varchar NOT NULL DEFAULT '',
    ma_so_thue2    varchar(32) NOT NULL DEFAULT '',
    loai_gia       int DEFAULT 0,
    cach_tinh_thue int DEFAULT 0,
    cach_tinh_ck   int DEFAULT 0,
    ma_bang_gia    varchar(16) NOT NULL DEFAULT '',
    dien_giai      varchar NOT NULL DEFAULT '',
    ma_tt          varchar(16) NOT NULL DEFAULT '',
    ngay_tt        date,
    pt_tt_ck       numeric DEFAULT 0,
    ngay_tt_ck     date,
    ma_httt        varchar(16) NOT NULL DEFAULT '',
    t_so_luong     numeric DEFAULT 0,
    t_tien_mua_nt  numeric DEFAULT 0,
    t_tien_mua     numeric DEFAULT 0,
    t_thue_nt      numeric DEFAULT 0,
    t_thue         numeric DEFAULT 0,
    t_tt_nt        numeric DEFAULT 0,
    t_tt           numeric DEFAULT 0
);

-- Purchase order lines; sl_duyet is the approved quantity.
CREATE TABLE ct94 (
    stt_rec      varchar(13) NOT NULL,
    ln           integer NOT NULL,
    ma_ct        varchar(3)  NOT NULL DEFAULT '',
    ma_vt        varchar(16) NOT NULL DEFAULT '',
    dvt          varchar(16) NOT NULL DEFAULT '',
    he_so        numeric DEFAULT 0,
    ma_kho       varchar(16) NOT NULL DEFAULT '',
    tk_vt        varchar(16) NOT NULL DEFAULT '',
    loai_vt_xuat varchar(16) NOT NULL DEFAULT '',
    so_luong     numeric DEFAULT 0,
    sl_duyet     numeric DEFAULT 0,
    gia_mua_nt   numeric DEFAULT 0,
    gia_mua      numeric DEFAULT 0,
    tien_mua_nt  numeric DEFAULT 0,
    tien_mua     numeric DEFAULT 0,
    ma_thue      varchar(16) NOT NULL DEFAULT '',
    thue_suat    numeric DEFAULT 0,
    thue_nt      numeric DEFAULT 0,
    thue         numeric DEFAULT 0,
    ma_thue_nk   varchar(16) NOT NULL DEFAULT '',
    thue_suat_nk numeric DEFAULT 0,
    nk_nt        numeric DEFAULT 0,
    nk           numeric DEFAULT 0,
    tk_thue_nk   varchar(16) NOT NULL DEFAULT '',
    ma_ck        varchar(16) NOT NULL DEFAULT '',
    pt_ck        numeric DEFAULT 0,
    ck_nt        numeric DEFAULT 0,
    pt_ck2       numeric DEFAULT 0,
    ck_nt2       numeric DEFAULT 0,
    pt_ck3       numeric DEFAULT 0,
    ck_nt3       numeric DEFAULT 0,
    dvt_ck4      varchar(1) NOT NULL DEFAULT '',
    pt_ck4       numeric DEFAULT 0,
    ck_nt4       numeric DEFAULT 0,
    dvt_ck5      varchar(1) NOT NULL DEFAULT '',
    pt_ck5       numeric DEFAULT 0,
    ck_nt5       numeric DEFAULT 0,
    muc_dich_sd  varchar NOT NULL DEFAULT '',
    dien_giai    varchar NOT NULL DEFAULT '',
    dau_tuan     varchar(32) NOT NULL DEFAULT '',
    po_khsx      varchar(32) NOT NULL DEFAULT '',
    so_ct_dhb    varchar(32) NOT NULL DEFAULT '',
    qc_yn        int DEFAULT 0,
    PRIMARY KEY (stt_rec, ln)
);

-- Delivery plan of a purchase order: ln_item is the ct94 line, so_luong the quantity
-- to receive on ngay_de_nghi_nh.
CREATE TABLE ctkhnh (
    stt_rec         varchar(13) NOT NULL,
    ln              integer NOT NULL,
    ln_item         integer DEFAULT 0,
    so_ct           varchar(12) NOT NULL DEFAULT '',
    ma_vt           varchar(16) NOT NULL DEFAULT '',
    ngay_de_nghi_nh date,
    so_luong        numeric DEFAULT 0,
    PRIMARY KEY (stt_rec, ln)
);

-- Transfer order (TO2). Statuses: '1' open, '2' partly received, '3' received.
CREATE TABLE ph96 (
    stt_rec     varchar(13) PRIMARY KEY,
    ma_ct       varchar(3)  NOT NULL DEFAULT '',
    ma_dvcs     varchar(16) NOT NULL DEFAULT '',
    status      char(1)     NOT NULL DEFAULT '0',
    ma_gd       integer DEFAULT 0,
    so_ct       varchar(12) NOT NULL DEFAULT '',
    ngay_ct     date,
    ma_kh       varchar(16) NOT NULL DEFAULT '',
    dia_chi     varchar NOT NULL DEFAULT '',
    ma_bp       varchar(16) NOT NULL DEFAULT '',
    ma_nvbh     varchar(16) NOT NULL DEFAULT '',
    ma_nt       varchar(3)  NOT NULL DEFAULT '',
    ty_gia      numeric DEFAULT 0,
    stt_rec_po1 varchar(13) NOT NULL DEFAULT '',
    dien_giai   varchar NOT NULL DEFAULT ''
);

CREATE TABLE ct96 (
    stt_rec      varchar(13) NOT NULL,
    ln           integer NOT NULL,
    ma_ct        varchar(3)  NOT NULL DEFAULT '',
    stt_rec_dh   varchar(13) NOT NULL DEFAULT '',
    so_dh        varchar(12) NOT NULL DEFAULT '',
    ln_dh        integer DEFAULT 0,
    stt_rec_po1  varchar(13) NOT NULL DEFAULT '',
    loai_vt_xuat varchar(16) NOT NULL DEFAULT '',
    ma_vt        varchar(16) NOT NULL DEFAULT '',
    dvt          varchar(16) NOT NULL DEFAULT '',
    ma_kho       varchar(16) NOT NULL DEFAULT '',
    so_luong     numeric DEFAULT 0,
    gia_nt       numeric DEFAULT 0,
    tk_vt        varchar(16) NOT NULL DEFAULT '',
    ma_thue_nk   varchar(16) NOT NULL DEFAULT '',
    thue_suat_nk numeric DEFAULT 0,
    tk_thue_nk   varchar(16) NOT NULL DEFAULT '',
    PRIMARY KEY (stt_rec, ln)
);

-- Quality check (QC1). Statuses: '1' open, '2' partly received, '3' received.
CREATE TABLE phqc (
    stt_rec   varchar(13) PRIMARY KEY,
    ma_ct     varchar(3)  NOT NULL DEFAULT '',
    ma_dvcs   varchar(16) NOT NULL DEFAULT '',
    status    char(1)     NOT NULL DEFAULT '0',
    so_ct     varchar(12) NOT NULL DEFAULT '',
    ngay_ct   date,
    ma_kh     varchar(16) NOT NULL DEFAULT '',
    dia_chi   varchar NOT NULL DEFAULT '',
    ma_bp     varchar(16) NOT NULL DEFAULT '',
    dien_giai varchar NOT NULL DEFAULT ''
);

-- stt_rec_pr1 is the receipt (ph77) the checked goods came in on.
CREATE TABLE ctqc (
    stt_rec      varchar(13) NOT NULL,
    ln           integer NOT NULL,
    ma_ct        varchar(3)  NOT NULL DEFAULT '',
    stt_rec_dh   varchar(13) NOT NULL DEFAULT '',
    so_dh        varchar(12) NOT NULL DEFAULT '',
    ln_dh        integer DEFAULT 0,
    stt_rec_pr1  varchar(13) NOT NULL DEFAULT '',
    loai_vt_xuat varchar(16) NOT NULL DEFAULT '',
    ma_vt        varchar(16) NOT NULL DEFAULT '',
    dvt          varchar(16) NOT NULL DEFAULT '',
    ma_kho       varchar(16) NOT NULL DEFAULT '',
    so_luong     numeric DEFAULT 0,
    tk_vt        varchar(16) NOT NULL DEFAULT '',
    PRIMARY KEY (stt_rec, ln)
);

-- Return to supplier (RQ2).
CREATE TABLE ph67 (
    stt_rec varchar(13) PRIMARY KEY,
    ma_ct   varchar(3)  NOT NULL DEFAULT '',
    ma_dvcs varchar(16) NOT NULL DEFAULT '',
    status  char(1)     NOT NULL DEFAULT '0',
    so_ct   varchar(12) NOT NULL DEFAULT '',
    ngay_ct date,
    ma_kh   varchar(16) NOT NULL DEFAULT ''
);

CREATE TABLE ct67 (
    stt_rec     varchar(13) NOT NULL,
    ln          integer NOT NULL,
    ma_ct       varchar(3)  NOT NULL DEFAULT '',
    stt_rec_pr1 varchar(13) NOT NULL DEFAULT '',
    ma_vt       varchar(16) NOT NULL DEFAULT '',
    dvt         varchar(16) NOT NULL DEFAULT '',
    ma_kho      varchar(16) NOT NULL DEFAULT '',
    so_luong    numeric DEFAULT 0,
    PRIMARY KEY (stt_rec, ln)
);

-- Purchase contract (HDA). Statuses: '2' open, '3' partly received.
CREATE TABLE ph81 (
    stt_rec   varchar(13) PRIMARY KEY,
    ma_ct     varchar(3)  NOT NULL DEFAULT '',
    ma_dvcs   varchar(16) NOT NULL DEFAULT '',
    status    char(1)     NOT NULL DEFAULT '0',
    so_ct     varchar(12) NOT NULL DEFAULT '',
    ngay_ct   date,
    ma_kh     varchar(16) NOT NULL DEFAULT '',
    dien_giai varchar NOT NULL DEFAULT '',
    ma_nt     varchar(3)  NOT NULL DEFAULT '',
    ty_gia    numeric DEFAULT 0
);

-- so_ct, ngay_ct and ten_vt repeat the header and the item for the import.
CREATE TABLE ct81 (
    stt_rec  varchar(13) NOT NULL,
    ln       integer NOT NULL,
    ma_ct    varchar(3)  NOT NULL DEFAULT '',
    so_ct    varchar(12) NOT NULL DEFAULT '',
    ngay_ct  date,
    ma_vt    varchar(16) NOT NULL DEFAULT '',
    ten_vt   varchar NOT NULL DEFAULT '',
    dvt      varchar(16) NOT NULL DEFAULT '',
    so_luong numeric DEFAULT 0,
    gia_nt   numeric DEFAULT 0,
    tien_nt  numeric DEFAULT 0,
    tk_vt    varchar(16) NOT NULL DEFAULT '',
    PRIMARY KEY (stt_rec, ln)
);

-- Internal issue (PXC). Statuses '1', '2', '3' can be received.
CREATE TABLE ph86 (
    stt_rec   varchar(13) PRIMARY KEY,
    ma_ct     varchar(3)  NOT NULL DEFAULT '',
    ma_dvcs   varchar(16) NOT NULL DEFAULT '',
    status    char(1)     NOT NULL DEFAULT '0',
    ma_gd     integer DEFAULT 0,
    so_ct     varchar(12) NOT NULL DEFAULT '',
    ngay_ct   date,
    ma_kh     varchar(16) NOT NULL DEFAULT '',
    dia_chi   varchar NOT NULL DEFAULT '',
    ma_bp     varchar(16) NOT NULL DEFAULT '',
    ma_nvbh   varchar(16) NOT NULL DEFAULT '',
    ong_ba3   varchar NOT NULL DEFAULT '',
    dia_chi3  varchar NOT NULL DEFAULT '',
    dien_giai varchar NOT NULL DEFAULT '',
    ma_nt     varchar(3)  NOT NULL DEFAULT '',
    ty_gia    numeric DEFAULT 0
);

CREATE TABLE ct86 (
    stt_rec      varchar(13) NOT NULL,
    ln           integer NOT NULL,
    ma_ct        varchar(3)  NOT NULL DEFAULT '',
    loai_vt_xuat varchar(16) NOT NULL DEFAULT '',
    ma_vt        varchar(16) NOT NULL DEFAULT '',
    dvt          varchar(16) NOT NULL DEFAULT '',
    he_so        numeric DEFAULT 0,
    ma_kho       varchar(16) NOT NULL DEFAULT '',
    so_luong     numeric DEFAULT 0,
    gia_nt       numeric DEFAULT 0,
    gia          numeric DEFAULT 0,
    tien_nt      numeric DEFAULT 0,
    tien         numeric DEFAULT 0,
    dau_tuan     varchar(32) NOT NULL DEFAULT '',
    po_khsx      varchar(32) NOT NULL DEFAULT '',
    ma_ck        varchar(16) NOT NULL DEFAULT '',
    pt_ck        numeric DEFAULT 0,
    ma_thue      varchar(16) NOT NULL DEFAULT '',
    thue_suat    numeric DEFAULT 0,
    tk_vt        varchar(16) NOT NULL DEFAULT '',
    PRIMARY KEY (stt_rec, ln)
);

-------------------------------------------------------------------------------
-- Column widths of the receipt header, read as "columns" (column_name, length).
-------------------------------------------------------------------------------

CREATE VIEW columns AS
    SELECT c.column_name::varchar AS column_name,
           c.character_maximum_length::int AS length
      FROM information_schema.columns c
     WHERE c.table_schema = current_schema()
       AND c.table_name = 'ph77';
