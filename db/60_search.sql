-- Search dialog: caption of the "all" entry the transaction-type and status combos start with.
INSERT INTO sysmessages (id, text_v, text_e) VALUES
    ('ALL', 'Tất cả', 'All');

-- The line's share of the order discount (AllocateDiscount), shown on the item grid.
INSERT INTO griddef (gridid, ma_ct, stt, field, caption_v, caption_e, width, visible, editable, format) VALUES
    ('ct77', 'PR1', 16, 'ck_nt3', 'CK phân bổ', 'Order discount share', 100, 1, 0, '#,##0.##');
