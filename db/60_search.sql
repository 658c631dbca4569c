-- Search dialog: caption of the "all" entry the transaction-type and status combos start with.
INSERT INTO sysmessages (id, text_v, text_e) VALUES
    ('ALL', 'Tất cả', 'All');
