-- Functions called by the goods-receipt program (all on the company connection).
--
-- The program writes the arguments into the SQL text. Dates arrive quoted, as 'yyyyMMdd',
-- 'yyyy-MM-dd' or 'MM/dd/yyyy', so date arguments are text and are read with str2date().
-- A voucher counts (consumes source quantities, holds stock) when its status is not
-- '0' (draft) and not '*' (deleted).

-------------------------------------------------------------------------------
-- Helpers
-------------------------------------------------------------------------------

-- Text to date: '' or NULL gives NULL.
CREATE FUNCTION str2date(p_value text) RETURNS date
LANGUAGE plpgsql STABLE AS $$
DECLARE
    v_text text := btrim(coalesce(p_value, ''));
BEGIN
    IF v_text = '' THEN
        RETURN NULL;
    ELSIF v_text ~ '^\d{8}$' THEN
        RETURN to_date(v_text, 'YYYYMMDD');
    ELSIF v_text ~ '^\d{4}-\d{1,2}-\d{1,2}' THEN
        RETURN to_date(substring(v_text FROM '^\d{4}-\d{1,2}-\d{1,2}'), 'YYYY-MM-DD');
    ELSIF v_text ~ '^\d{1,2}/\d{1,2}/\d{4}' THEN
        RETURN to_date(substring(v_text FROM '^\d{1,2}/\d{1,2}/\d{4}'), 'MM/DD/YYYY');
    END IF;
    RETURN v_text::date;
END;
$$;

-- True when p_value is one of the comma-separated items of p_list, or when the list is empty.
-- Items are trimmed of blanks and single quotes.
CREATE FUNCTION inlist(p_value text, p_list text) RETURNS boolean
LANGUAGE sql IMMUTABLE AS $$
    SELECT btrim(coalesce(p_list, '')) = ''
        OR EXISTS (SELECT 1
                     FROM unnest(string_to_array(p_list, ',')) AS item
                    WHERE btrim(item, ' ''') = btrim(coalesce(p_value, '')));
$$;

-- Conversion factor of a unit of an item to its base unit (1 when unknown).
CREATE FUNCTION he_so_dvt(p_ma_vt text, p_dvt text) RETURNS numeric
LANGUAGE sql STABLE AS $$
    SELECT coalesce((SELECT nullif(q.he_so, 0)
                       FROM dmqddvt q
                      WHERE q.ma_vt = p_ma_vt AND q.dvt = p_dvt), 1);
$$;

-------------------------------------------------------------------------------
-- Source document status
-------------------------------------------------------------------------------

-- Recomputes the header status of every source document that the lines of voucher p_stt_rec
-- point to (through p_link_stt_rec / p_link_ln of the destination lines).
-- For each source line the consumed quantity is the sum of p_qty_dst over the destination lines
-- that point to it, on destination vouchers that count; mode 'DEL' leaves voucher p_stt_rec out.
-- The source header gets p_st_none when nothing is consumed, p_st_full when every line is
-- consumed in full, p_st_partial otherwise. Only headers whose status is one of these three
-- are changed. Table and column names are taken in lower case. Returns the number of headers
-- changed.
-- Example: updatestatus('ph94','ct94','sl_duyet','ph77','ct77','so_luong',
--                       'stt_rec_po1','ln_po1','PR10000000003','DEL','3','4','2')
CREATE FUNCTION updatestatus(p_ph_src text, p_ct_src text, p_qty_src text,
                             p_ph_dst text, p_ct_dst text, p_qty_dst text,
                             p_link_stt_rec text, p_link_ln text,
                             p_stt_rec text, p_mode text,
                             p_st_partial text, p_st_full text, p_st_none text)
RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    v_exclude text := CASE WHEN upper(btrim(coalesce(p_mode, ''))) = 'DEL' THEN p_stt_rec ELSE '' END;
    v_src     text;
    v_lines   integer;
    v_full    integer;
    v_used    numeric;
    v_status  text;
    v_count   integer;
    v_changed integer := 0;
BEGIN
    FOR v_src IN EXECUTE format(
            'SELECT DISTINCT %1$I FROM %2$I WHERE stt_rec = $1 AND %1$I <> %3$L',
            lower(p_link_stt_rec), lower(p_ct_dst), '')
        USING p_stt_rec
    LOOP
        EXECUTE format(
            'SELECT count(*)::integer,
                    (count(*) FILTER (WHERE u.used >= s.qty))::integer,
                    coalesce(sum(u.used), 0)
               FROM (SELECT ln, %1$I AS qty FROM %2$I WHERE stt_rec = $1 AND %1$I > 0) s
              CROSS JOIN LATERAL (
                    SELECT coalesce(sum(d.%3$I), 0) AS used
                      FROM %4$I d
                      JOIN %5$I h ON h.stt_rec = d.stt_rec
                     WHERE d.%6$I = $1
                       AND d.%7$I = s.ln
                       AND d.stt_rec <> $2
                       AND h.status NOT IN (%8$L, %9$L)) u',
            lower(p_qty_src), lower(p_ct_src), lower(p_qty_dst), lower(p_ct_dst), lower(p_ph_dst),
            lower(p_link_stt_rec), lower(p_link_ln), '0', '*')
            INTO v_lines, v_full, v_used
            USING v_src, v_exclude;

        IF v_lines = 0 THEN
            CONTINUE;
        ELSIF v_used <= 0 THEN
            v_status := p_st_none;
        ELSIF v_full = v_lines THEN
            v_status := p_st_full;
        ELSE
            v_status := p_st_partial;
        END IF;

        EXECUTE format(
            'UPDATE %I SET status = $1
              WHERE stt_rec = $2 AND status <> $1 AND status IN ($3, $4, $5)',
            lower(p_ph_src))
            USING v_status, v_src, p_st_none, p_st_partial, p_st_full;
        GET DIAGNOSTICS v_count = ROW_COUNT;
        v_changed := v_changed + v_count;
    END LOOP;
    RETURN v_changed;
END;
$$;

-------------------------------------------------------------------------------
-- Posting of a receipt
-------------------------------------------------------------------------------

-- Posts receipt p_stt_rec after it was saved (and after it was deleted): replaces its rows
-- in the stock ledger ct70 (none when the receipt is a draft, deleted or gone), then
-- recomputes the status of the purchase orders, transfer orders and quality checks its
-- lines take from. Safe to run any number of times. Returns the number of ledger rows.
CREATE FUNCTION postpr(p_stt_rec varchar) RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    v_rows integer;
BEGIN
    DELETE FROM ct70 WHERE stt_rec = p_stt_rec;

    INSERT INTO ct70 (stt_rec, ln, ma_ct, ngay_ct, so_ct, ma_dvcs, ma_kh, ma_kho, ma_vt, ma_lo,
                      nxt, so_luong, ma_nt, tien_nt, tien)
    SELECT d.stt_rec, d.ln, h.ma_ct, h.ngay_ct, h.so_ct, h.ma_dvcs, h.ma_kh, d.ma_kho, d.ma_vt, d.ma_lo,
           1,
           coalesce(d.so_luong, 0) * coalesce(nullif(d.he_so, 0), 1),
           h.ma_nt, coalesce(d.tien_nt, 0), coalesce(d.tien, 0)
      FROM ct77 d
      JOIN ph77 h ON h.stt_rec = d.stt_rec
     WHERE d.stt_rec = p_stt_rec
       AND h.status NOT IN ('0', '*')
       AND d.ma_vt <> '';
    GET DIAGNOSTICS v_rows = ROW_COUNT;

    PERFORM updatestatus('ph94', 'ct94', 'sl_duyet', 'ph77', 'ct77', 'so_luong',
                         'stt_rec_po1', 'ln_po1', p_stt_rec, 'ADD', '3', '4', '2');
    PERFORM updatestatus('ph96', 'ct96', 'so_luong', 'ph77', 'ct77', 'so_luong',
                         'stt_rec_vc', 'ln_vc', p_stt_rec, 'ADD', '2', '3', '1');
    PERFORM updatestatus('phqc', 'ctqc', 'so_luong', 'ph77', 'ct77', 'so_luong',
                         'stt_rec_qc1', 'ln_qc1', p_stt_rec, 'ADD', '2', '3', '1');
    RETURN v_rows;
END;
$$;

-------------------------------------------------------------------------------
-- Purchase order import and checks
-------------------------------------------------------------------------------

-- Open delivery-plan lines (ctkhnh) of purchase orders with status '2' or '3', less what
-- receipts that count already took (ct77 lines with stt_rec_po1 / ln_po1 / ln_po12).
-- Filters: planned receipt date between p_dfrom and p_dto ('' or 1900-01-01: no bound);
-- order number, supplier and unit as comma lists ('' = all).
-- ln is the order line (ct94.ln), ln2 the plan line (ctkhnh.ln); so_luong is what remains.
CREATE FUNCTION poctpo1b(p_dfrom text, p_dto text, p_so_ct text, p_ma_kh text, p_ma_dvcs text)
RETURNS TABLE (stt_rec varchar, ln integer, ln2 integer, so_ct varchar, ngay_ct date,
               ngay_de_nghi_nh date, ma_kh varchar, ma_vt varchar, ten_vt varchar, ten_vt2 varchar,
               dvt varchar, he_so numeric, ma_kho varchar, tk_vt varchar, loai_vt_xuat varchar,
               po_khsx varchar, dau_tuan varchar, muc_dich_sd varchar, dien_giai varchar,
               so_ct_dhb varchar, qc_yn integer, gia_nt numeric, ma_thue_nk varchar,
               thue_suat_nk numeric, tk_thue_nk varchar, sl_ke_hoach numeric, sl_da_nhap numeric,
               so_luong numeric)
LANGUAGE sql STABLE AS $$
    SELECT k.stt_rec, k.ln_item, k.ln, h.so_ct, h.ngay_ct,
           coalesce(k.ngay_de_nghi_nh, h.ngay_ct), h.ma_kh, c.ma_vt, v.ten_vt, v.ten_vt2,
           c.dvt, coalesce(nullif(c.he_so, 0), he_so_dvt(c.ma_vt, c.dvt)), c.ma_kho,
           coalesce(nullif(c.tk_vt, ''), v.tk_vt), c.loai_vt_xuat,
           c.po_khsx, c.dau_tuan, c.muc_dich_sd, c.dien_giai,
           c.so_ct_dhb, c.qc_yn, c.gia_mua_nt, c.ma_thue_nk,
           c.thue_suat_nk, c.tk_thue_nk, k.so_luong, coalesce(r.sl_nhap, 0),
           k.so_luong - coalesce(r.sl_nhap, 0)
      FROM ctkhnh k
      JOIN ph94 h ON h.stt_rec = k.stt_rec
      JOIN ct94 c ON c.stt_rec = k.stt_rec AND c.ln = k.ln_item
      LEFT JOIN dmvt v ON v.ma_vt = c.ma_vt
      LEFT JOIN LATERAL (
            SELECT sum(d.so_luong) AS sl_nhap
              FROM ct77 d
              JOIN ph77 p ON p.stt_rec = d.stt_rec
             WHERE d.stt_rec_po1 = k.stt_rec
               AND d.ln_po1 = k.ln_item
               AND d.ln_po12 = k.ln
               AND p.status NOT IN ('0', '*')) r ON true
     WHERE h.status IN ('2', '3')
       AND inlist(btrim(h.so_ct), p_so_ct)
       AND inlist(h.ma_kh, p_ma_kh)
       AND inlist(h.ma_dvcs, p_ma_dvcs)
       AND (coalesce(str2date(p_dfrom), date '1900-01-01') <= date '1900-01-01'
            OR coalesce(k.ngay_de_nghi_nh, h.ngay_ct) >= str2date(p_dfrom))
       AND (coalesce(str2date(p_dto), date '1900-01-01') <= date '1900-01-01'
            OR coalesce(k.ngay_de_nghi_nh, h.ngay_ct) <= str2date(p_dto))
       AND k.so_luong - coalesce(r.sl_nhap, 0) > 0;
$$;

-- Quantity a receipt line may still take from a purchase order, leaving receipt p_stt_rec out.
-- p_mode 1: the order line ct94 (sl_duyet) less all receipts of that line.
-- Other modes (the program sends 2): the delivery-plan line ctkhnh (p_ln_po1 = ln_item,
-- p_ln_po12 = ln) less the receipts of that plan line; the order line when there is no plan line.
-- Returns 0 when the order line does not exist or its order is a draft; never NULL.
CREATE FUNCTION check_po1(p_stt_rec_po1 varchar, p_ln_po1 integer, p_ln_po12 integer,
                          p_stt_rec varchar, p_mode integer)
RETURNS numeric
LANGUAGE plpgsql STABLE AS $$
DECLARE
    v_plan numeric;
    v_used numeric;
BEGIN
    IF coalesce(p_mode, 2) <> 1 THEN
        SELECT coalesce(k.so_luong, 0) INTO v_plan
          FROM ctkhnh k
          JOIN ph94 h ON h.stt_rec = k.stt_rec
         WHERE k.stt_rec = p_stt_rec_po1
           AND k.ln = p_ln_po12
           AND k.ln_item = p_ln_po1
           AND h.status NOT IN ('0', '*');
        IF FOUND THEN
            SELECT coalesce(sum(d.so_luong), 0) INTO v_used
              FROM ct77 d
              JOIN ph77 p ON p.stt_rec = d.stt_rec
             WHERE d.stt_rec_po1 = p_stt_rec_po1
               AND d.ln_po1 = p_ln_po1
               AND d.ln_po12 = p_ln_po12
               AND d.stt_rec <> coalesce(p_stt_rec, '')
               AND p.status NOT IN ('0', '*');
            RETURN v_plan - v_used;
        END IF;
    END IF;

    SELECT coalesce(c.sl_duyet, 0) INTO v_plan
      FROM ct94 c
      JOIN ph94 h ON h.stt_rec = c.stt_rec
     WHERE c.stt_rec = p_stt_rec_po1
       AND c.ln = p_ln_po1
       AND h.status NOT IN ('0', '*');
    IF NOT FOUND THEN
        RETURN 0;
    END IF;

    SELECT coalesce(sum(d.so_luong), 0) INTO v_used
      FROM ct77 d
      JOIN ph77 p ON p.stt_rec = d.stt_rec
     WHERE d.stt_rec_po1 = p_stt_rec_po1
       AND d.ln_po1 = p_ln_po1
       AND d.stt_rec <> coalesce(p_stt_rec, '')
       AND p.status NOT IN ('0', '*');
    RETURN v_plan - v_used;
END;
$$;

-- Checks one receipt line (p_stt_rec, p_ln) of quantity p_so_luong against its purchase
-- order line (p_stt_rec_po1, p_ln_po1).
-- Returns 0 when the line is not linked to an order or stays within the approved quantity
-- (sl_duyet) less the other receipts; -2 when it exceeds it or the order line is missing.
CREATE FUNCTION postprdetailscheck(p_stt_rec varchar, p_ln integer, p_so_luong numeric,
                                   p_stt_rec_po1 varchar, p_ln_po1 integer)
RETURNS integer
LANGUAGE plpgsql STABLE AS $$
DECLARE
    v_left numeric;
BEGIN
    IF btrim(coalesce(p_stt_rec_po1, '')) = '' THEN
        RETURN 0;
    END IF;

    SELECT coalesce(c.sl_duyet, 0)
           - coalesce((SELECT sum(d.so_luong)
                         FROM ct77 d
                         JOIN ph77 p ON p.stt_rec = d.stt_rec
                        WHERE d.stt_rec_po1 = c.stt_rec
                          AND d.ln_po1 = c.ln
                          AND d.stt_rec <> coalesce(p_stt_rec, '')
                          AND p.status NOT IN ('0', '*')), 0)
      INTO v_left
      FROM ct94 c
     WHERE c.stt_rec = p_stt_rec_po1
       AND c.ln = p_ln_po1;
    IF NOT FOUND OR coalesce(p_so_luong, 0) > v_left THEN
        RETURN -2;
    END IF;
    RETURN 0;
END;
$$;

-------------------------------------------------------------------------------
-- Purchase prices
-------------------------------------------------------------------------------

-- Best line of the purchase price lists (dmbanggia.loai_bang_gia = 1, active) for an item:
-- lists of unit p_ma_dvcs or of all units (ma_dvcs ''), currency p_ma_nt, the supplier's own
-- line before a line for any supplier, the same unit of measure before another unit, the
-- unit's own list before a general one, then the highest quantity break reached.
-- gia is the price of one p_dvt, converted through dmqddvt when the line has another unit.
CREATE FUNCTION giamua_bang_gia(p_ma_dvcs text, p_ma_vt text, p_dvt text, p_so_luong numeric,
                                p_ma_kh text, p_ma_nt text)
RETURNS TABLE (ma_bang_gia varchar, ma_kh varchar, dvt varchar, sl_tu numeric, gia numeric,
               ma_thue varchar)
LANGUAGE sql STABLE AS $$
    SELECT g.ma_bang_gia, g.ma_kh, g.dvt, g.sl_tu,
           trim_scale(round(g.gia * he_so_dvt(p_ma_vt, p_dvt) / he_so_dvt(p_ma_vt, g.dvt), 6)),
           g.ma_thue
      FROM dmgiabanct g
      JOIN dmbanggia b ON b.ma_bang_gia = g.ma_bang_gia
     WHERE b.active = 1
       AND b.loai_bang_gia = 1
       AND (b.ma_dvcs = p_ma_dvcs OR b.ma_dvcs = '')
       AND g.ma_vt = p_ma_vt
       AND g.ma_nt = p_ma_nt
       AND (g.ma_kh = coalesce(p_ma_kh, '') OR g.ma_kh = '')
       AND g.sl_tu <= coalesce(p_so_luong, 0) * he_so_dvt(p_ma_vt, p_dvt) / he_so_dvt(p_ma_vt, g.dvt)
     ORDER BY g.ma_kh = coalesce(p_ma_kh, '') DESC,
              g.dvt = p_dvt DESC,
              b.ma_dvcs = p_ma_dvcs DESC,
              g.sl_tu DESC,
              g.ma_bang_gia
     LIMIT 1;
$$;

-- Purchase price proposed for a new receipt line: the price-list price (giamua_bang_gia);
-- without one, the last purchase price of the item in that currency on a receipt of the unit,
-- the supplier's own receipts first. One row at most; gia0 is the price of one p_dvt in p_ma_nt,
-- thue_suat the rate of ma_thue. nguon: 'BG' price list, 'PR' earlier receipt.
CREATE FUNCTION getpoitemprice2(p_ma_dvcs varchar, p_ma_vt varchar, p_dvt varchar,
                                p_so_luong numeric, p_ma_kh varchar, p_ma_nt varchar)
RETURNS TABLE (ma_vt varchar, dvt varchar, ma_nt varchar, gia0 numeric, ma_thue varchar,
               thue_suat numeric, ma_bang_gia varchar, ma_kh varchar, sl_tu numeric,
               nguon varchar)
LANGUAGE sql STABLE AS $$
    SELECT p_ma_vt, p_dvt, p_ma_nt, x.gia, x.ma_thue, coalesce(t.thue_suat, 0),
           x.ma_bang_gia, x.ma_kh, x.sl_tu, x.nguon
      FROM (SELECT 1 AS thu_tu, b.ma_bang_gia, b.ma_kh, b.sl_tu, b.gia, b.ma_thue,
                   'BG'::varchar AS nguon
              FROM giamua_bang_gia(p_ma_dvcs, p_ma_vt, p_dvt, p_so_luong, p_ma_kh, p_ma_nt) b
            UNION ALL
            (SELECT 2, ''::varchar, h.ma_kh, 0::numeric,
                    trim_scale(round(d.gia_mua_nt * he_so_dvt(p_ma_vt, p_dvt) / he_so_dvt(d.ma_vt, d.dvt), 6)),
                    d.ma_thue, 'PR'::varchar
               FROM ct77 d
               JOIN ph77 h ON h.stt_rec = d.stt_rec
              WHERE h.ma_dvcs = p_ma_dvcs
                AND h.status NOT IN ('0', '*')
                AND h.ma_nt = p_ma_nt
                AND d.ma_vt = p_ma_vt
                AND d.gia_mua_nt > 0
              ORDER BY h.ma_kh = coalesce(p_ma_kh, '') DESC, h.ngay_ct DESC, h.so_ct DESC, d.ln DESC
              LIMIT 1)) x
      LEFT JOIN dmthue t ON t.ma_thue = x.ma_thue
     ORDER BY x.thu_tu
     LIMIT 1;
$$;

-- Price comparison of receipt p_stt_rec: for each line, its purchase price against
-- the price list of unit p_ma_dvcs (giamua_bang_gia) and against the earlier receipts of that
-- unit in the same currency up to the receipt date (the last one, and the lowest and highest
-- price). Prices of other units of measure are converted to the line's unit.
-- cl_* = line price minus the reference price (NULL without a reference).
CREATE FUNCTION sopricecompare(p_stt_rec varchar, p_ma_dvcs varchar)
RETURNS TABLE (stt_rec varchar, ln integer, ma_vt varchar, ten_vt varchar, dvt varchar,
               so_luong numeric, ma_nt varchar, gia_mua_nt numeric,
               ma_bang_gia varchar, gia_bang_gia numeric, cl_bang_gia numeric,
               so_ct_truoc varchar, ngay_ct_truoc date, ma_kh_truoc varchar,
               gia_mua_truoc numeric, cl_mua_truoc numeric,
               gia_mua_min numeric, gia_mua_max numeric)
LANGUAGE sql STABLE AS $$
    SELECT d.stt_rec, d.ln, d.ma_vt, v.ten_vt, d.dvt,
           d.so_luong, h.ma_nt, d.gia_mua_nt,
           bg.ma_bang_gia, bg.gia, d.gia_mua_nt - bg.gia,
           lp.so_ct, lp.ngay_ct, lp.ma_kh,
           lp.gia, d.gia_mua_nt - lp.gia,
           lp.gia_min, lp.gia_max
      FROM ct77 d
      JOIN ph77 h ON h.stt_rec = d.stt_rec
      LEFT JOIN dmvt v ON v.ma_vt = d.ma_vt
      LEFT JOIN LATERAL giamua_bang_gia(p_ma_dvcs, d.ma_vt, d.dvt, d.so_luong, h.ma_kh, h.ma_nt) bg
             ON true
      LEFT JOIN LATERAL (
            SELECT p.so_ct, p.ngay_ct, p.ma_kh, p.gia,
                   min(p.gia) OVER () AS gia_min, max(p.gia) OVER () AS gia_max
              FROM (SELECT ph.so_ct, ph.ngay_ct, ph.ma_kh, c.ln,
                           trim_scale(round(c.gia_mua_nt * he_so_dvt(d.ma_vt, d.dvt) / he_so_dvt(c.ma_vt, c.dvt), 6)) AS gia
                      FROM ct77 c
                      JOIN ph77 ph ON ph.stt_rec = c.stt_rec
                     WHERE ph.ma_dvcs = p_ma_dvcs
                       AND ph.stt_rec <> d.stt_rec
                       AND ph.status NOT IN ('0', '*')
                       AND ph.ma_nt = h.ma_nt
                       AND ph.ngay_ct <= coalesce(h.ngay_ct, date 'infinity')
                       AND c.ma_vt = d.ma_vt
                       AND c.gia_mua_nt > 0) p
             ORDER BY p.ngay_ct DESC, p.so_ct DESC, p.ln DESC
             LIMIT 1) lp ON true
     WHERE d.stt_rec = p_stt_rec;
$$;

-------------------------------------------------------------------------------
-- Stock balances
-------------------------------------------------------------------------------

-- Stock by warehouse and item from the ledger ct70, in the base unit of the item:
-- ton_dau before p_dfrom, receipts and issues from p_dfrom to p_dto, ton_cuoi at the end of
-- p_dto (du_* and tien_* are the values in the base currency).
-- p_vt_filter, p_vt_filter2, p_kho_filter, p_kho_filter2 are SQL conditions on the columns
-- ma_vt and ma_kho ('' = no condition), e.g.
--   'ma_vt in (select ma_vt from dmvt where ma_vt = ''VT01'')'.
-- p_ma_dvcs: comma list of units ('' = all).
CREATE FUNCTION incd1(p_dfrom text, p_dto text, p_vt_filter text, p_vt_filter2 text,
                      p_kho_filter text, p_kho_filter2 text, p_ma_dvcs text)
RETURNS TABLE (ma_kho varchar, ma_vt varchar, ton_dau numeric, du_dau numeric,
               sl_nhap numeric, tien_nhap numeric, sl_xuat numeric, tien_xuat numeric,
               ton_cuoi numeric, du_cuoi numeric)
LANGUAGE plpgsql STABLE AS $$
BEGIN
    RETURN QUERY EXECUTE format(
        'SELECT s.ma_kho, s.ma_vt,
                coalesce(sum(s.sl) FILTER (WHERE s.ngay_ct < $1), 0),
                coalesce(sum(s.st) FILTER (WHERE s.ngay_ct < $1), 0),
                coalesce(sum(s.sl) FILTER (WHERE s.ngay_ct >= $1 AND s.nxt = 1), 0),
                coalesce(sum(s.st) FILTER (WHERE s.ngay_ct >= $1 AND s.nxt = 1), 0),
                coalesce(-sum(s.sl) FILTER (WHERE s.ngay_ct >= $1 AND s.nxt <> 1), 0),
                coalesce(-sum(s.st) FILTER (WHERE s.ngay_ct >= $1 AND s.nxt <> 1), 0),
                coalesce(sum(s.sl), 0),
                coalesce(sum(s.st), 0)
           FROM (SELECT l.ma_kho, l.ma_vt, l.ngay_ct, l.nxt,
                        CASE WHEN l.nxt = 1 THEN l.so_luong ELSE -l.so_luong END AS sl,
                        CASE WHEN l.nxt = 1 THEN l.tien ELSE -l.tien END AS st
                   FROM ct70 l
                  WHERE l.ngay_ct <= $2
                    AND inlist(l.ma_dvcs, $3)) s
          WHERE (%s) AND (%s) AND (%s) AND (%s)
          GROUP BY s.ma_kho, s.ma_vt
          ORDER BY s.ma_kho, s.ma_vt',
        coalesce(nullif(btrim(p_vt_filter), ''), 'true'),
        coalesce(nullif(btrim(p_vt_filter2), ''), 'true'),
        coalesce(nullif(btrim(p_kho_filter), ''), 'true'),
        coalesce(nullif(btrim(p_kho_filter2), ''), 'true'))
        USING coalesce(str2date(p_dfrom), date '-infinity'),
              coalesce(str2date(p_dto), date 'infinity'),
              coalesce(p_ma_dvcs, '');
END;
$$;

-- Stock by warehouse, item and lot, in the base unit: the lot rows (ctlo) of the voucher lines
-- posted in the ledger ct70, dated by the ledger. Same dates and conditions as incd1.
-- p_level is accepted for the callers (the grouping is always warehouse, item, lot);
-- p_show_zero '1' keeps lots without stock or movement, anything else leaves them out.
CREATE FUNCTION incdlo(p_dfrom text, p_dto text, p_vt_filter text, p_vt_filter2 text,
                       p_kho_filter text, p_kho_filter2 text, p_level text, p_show_zero text)
RETURNS TABLE (ma_kho varchar, ma_vt varchar, ma_lo varchar, ton_dau numeric,
               sl_nhap numeric, sl_xuat numeric, ton_cuoi numeric)
LANGUAGE plpgsql STABLE AS $$
BEGIN
    RETURN QUERY EXECUTE format(
        'SELECT s.ma_kho, s.ma_vt, s.ma_lo,
                coalesce(sum(s.sl) FILTER (WHERE s.ngay_ct < $1), 0),
                coalesce(sum(s.sl) FILTER (WHERE s.ngay_ct >= $1 AND s.sl > 0), 0),
                coalesce(-sum(s.sl) FILTER (WHERE s.ngay_ct >= $1 AND s.sl < 0), 0),
                coalesce(sum(s.sl), 0)
           FROM (SELECT coalesce(nullif(c.ma_kho, %L), l.ma_kho)::varchar AS ma_kho,
                        coalesce(nullif(c.ma_vt, %L), l.ma_vt)::varchar AS ma_vt,
                        c.ma_lo, l.ngay_ct,
                        CASE WHEN coalesce(c.nxt, 1) = 1 THEN 1 ELSE -1 END
                        * coalesce(c.so_luong, 0) * coalesce(nullif(c.he_so, 0), 1) AS sl
                   FROM ctlo c
                   JOIN ct70 l ON l.stt_rec = c.stt_rec AND l.ln = c.ln_item
                  WHERE l.ngay_ct <= $2) s
          WHERE (%s) AND (%s) AND (%s) AND (%s)
          GROUP BY s.ma_kho, s.ma_vt, s.ma_lo
         HAVING $3 OR bool_or(s.sl <> 0)
          ORDER BY s.ma_kho, s.ma_vt, s.ma_lo',
        '', '',
        coalesce(nullif(btrim(p_vt_filter), ''), 'true'),
        coalesce(nullif(btrim(p_vt_filter2), ''), 'true'),
        coalesce(nullif(btrim(p_kho_filter), ''), 'true'),
        coalesce(nullif(btrim(p_kho_filter2), ''), 'true'))
        USING coalesce(str2date(p_dfrom), date '-infinity'),
              coalesce(str2date(p_dto), date 'infinity'),
              btrim(coalesce(p_show_zero, '')) = '1';
END;
$$;
