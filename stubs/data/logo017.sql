-- Seed for the SQL Server stand-in: Logo firm 017's tables that LogoHelper and LogoPostHelper read.
CREATE TABLE LG_017_ITEMS (LOGICALREF int PRIMARY KEY, CODE nvarchar(25), NAME nvarchar(51));
CREATE TABLE LG_017_UNITSETL (LOGICALREF int PRIMARY KEY, CODE nvarchar(11), NAME nvarchar(51), MAINUNIT smallint, CONVFACT1 float, CONVFACT2 float);
CREATE TABLE LG_017_ITMUNITA (LOGICALREF int PRIMARY KEY, ITEMREF int, UNITLINEREF int, CONVFACT1 float, CONVFACT2 float);
CREATE TABLE LG_017_SRVCARD (LOGICALREF int PRIMARY KEY, CODE nvarchar(25), DEFINITION_ nvarchar(51));
CREATE TABLE LG_017_SRVUNITA (LOGICALREF int PRIMARY KEY, SRVREF int, UNITLINEREF int);
CREATE TABLE LG_017_PAYPLANS (LOGICALREF int PRIMARY KEY, CODE nvarchar(17), DEFINITION_ nvarchar(51));
CREATE TABLE LG_017_CLCARD (LOGICALREF int PRIMARY KEY, CODE nvarchar(17), DEFINITION_ nvarchar(201), TAXNR nvarchar(15),
    ACCEPTEINV smallint, PROFILEID smallint, ACCEPTEDESP smallint, PAYMENTREF int, POSTLABELCODE nvarchar(101), SENDERLABELCODE nvarchar(101));

INSERT INTO LG_017_UNITSETL VALUES (1, 'ADET', 'Adet', 1, 1, 1), (2, 'KOLI', 'Koli', 0, 12, 1), (3, 'SAAT', 'Saat', 1, 1, 1);
INSERT INTO LG_017_ITEMS VALUES (101, 'M-001', 'Vida'), (102, 'M-002', 'Somun'), (103, 'M-003', 'Conta (birim seti yok)'), (104, 'M-004', 'Pul'), (105, 'M-005', 'Rondela');
INSERT INTO LG_017_ITMUNITA VALUES (1, 101, 1, 1, 1), (2, 101, 2, 12, 1), (3, 102, 1, 1, 1), (4, 104, 1, 1, 1), (5, 105, 1, 1, 1);
INSERT INTO LG_017_SRVCARD VALUES (201, 'H-001', 'Montaj Hizmeti');
INSERT INTO LG_017_SRVUNITA VALUES (1, 201, 3);
INSERT INTO LG_017_PAYPLANS VALUES (1, '30GUN', '30 Gün Vadeli'), (2, 'PESIN', 'Peşin');
INSERT INTO LG_017_CLCARD VALUES
    (1, '120.001', 'ACME Makina A.Ş.', '1234567890', 1, 1, 1, 1, 'urn:mail:defaultpk@acme.example', 'urn:mail:defaultgb@acme.example'),
    (2, '120.002', 'Yılmaz Ticaret', '2345678901', 0, 0, 0, 2, NULL, NULL),
    (3, '120.003', 'Demir Yapı Ltd.', '3456789012', 0, 0, 0, 2, NULL, NULL);
