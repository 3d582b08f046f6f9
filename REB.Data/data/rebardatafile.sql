-- rebardatafile.sqlite: REB's product datafile (025 Datafile.Load).
-- One family of injection mortar for post-installed rebar connections to EN 1992-1-1 and
-- EOTA TR 023, installed by hammer drilling or by compressed air drilling, bars 8 to 25 mm.
-- Minimum covers of each drilling method (TR 023): cmin = a + b·lv ≥ c·diameter, "dmin" for
-- diameters below 25 mm and "dmaj" from 25 mm, with and without drilling aid. Bond resistances
-- are the design values fbd for good bond conditions (N/mm², EN 1992-1-1 8.4.2), amplification
-- factors the alpha_lb of the minimum lengths; lengths and diameters in mm, temperatures in °C.

CREATE TABLE family (ID INTEGER PRIMARY KEY, Name TEXT, Approval TEXT, Type TEXT, Text TEXT, ImgID INTEGER,
  Short_term_temp INTEGER, Long_term_temp INTEGER, PDFInstallID INTEGER, PdfID INTEGER, PdfApprovalID INTEGER, Sort INTEGER);
CREATE TABLE drilling_method (ID INTEGER PRIMARY KEY, Method TEXT, diam_with REAL, diam_without REAL,
  cmin_a_with_dmin REAL, cmin_a_with_dmaj REAL, cmin_b_with_dmin REAL, cmin_b_with_dmaj REAL,
  cmin_c_with_dmin REAL, cmin_c_with_dmaj REAL,
  cmin_a_without_dmin REAL, cmin_a_without_dmaj REAL, cmin_b_without_dmin REAL, cmin_b_without_dmaj REAL,
  cmin_c_without_dmin REAL, cmin_c_without_dmaj REAL);
CREATE TABLE family_drilling_method (ID INTEGER PRIMARY KEY, Family_ID INTEGER, Drilling_method_ID INTEGER);
CREATE TABLE drilling_method_diam (ID INTEGER PRIMARY KEY, Fam_drilling_ID INTEGER, diameter INTEGER);
CREATE TABLE installation_data (ID INTEGER PRIMARY KEY, Fam_Drilling_ID INTEGER, Rebar_diam INTEGER,
  Max_embed_depth REAL, Brush_diameter REAL, Drill_bit_diam REAL);
CREATE TABLE ult_bond_resistance (ID INTEGER PRIMARY KEY, Fam_drilling_ID INTEGER, Rebar_diam INTEGER,
  C12_15 REAL, C16_20 REAL, C20_25 REAL, C25_30 REAL, C30_37 REAL, C35_45 REAL, C40_50 REAL, C45_55 REAL, C50_60 REAL);
CREATE TABLE amplification_factor (ID INTEGER PRIMARY KEY, Fam_drilling_ID INTEGER, Rebar_diam INTEGER,
  C12_15 REAL, C16_20 REAL, C20_25 REAL, C25_30 REAL, C30_37 REAL, C35_45 REAL, C40_50 REAL, C45_55 REAL, C50_60 REAL);
CREATE TABLE rebar_type (ID INTEGER PRIMARY KEY, Name TEXT, Fyk REAL, Ftk REAL, Euk REAL);
CREATE TABLE helpfiles (ID INTEGER PRIMARY KEY, wordID INTEGER);

INSERT INTO family VALUES (1, 'Injection mortar PIR', 'EAD 330087', 'Post-installed rebar', 'Injection mortar for post-installed rebar connections', 0, 80, 50, 0, 0, 0, 1);

INSERT INTO drilling_method VALUES
  (1, 'Hammer drilling', 40, 40, 30, 40, 0.02, 0.02, 2, 2, 30, 40, 0.06, 0.06, 2, 2),
  (2, 'Compressed air drilling', 40, 40, 50, 60, 0.02, 0.02, 2, 2, 50, 60, 0.08, 0.08, 2, 2);

INSERT INTO family_drilling_method VALUES (1, 1, 1), (2, 1, 2);

INSERT INTO drilling_method_diam (Fam_drilling_ID, diameter) VALUES
  (1, 8), (1, 10), (1, 12), (1, 14), (1, 16), (1, 20), (1, 25),
  (2, 16), (2, 20), (2, 25);

INSERT INTO installation_data (Fam_Drilling_ID, Rebar_diam, Max_embed_depth, Brush_diameter, Drill_bit_diam) VALUES
  (1, 8, 800, 14, 12), (1, 10, 1000, 16, 14), (1, 12, 1200, 18, 16), (1, 14, 1400, 20, 18),
  (1, 16, 1600, 22, 20), (1, 20, 2000, 27, 25), (1, 25, 2000, 34, 32),
  (2, 16, 1600, 22, 20), (2, 20, 2000, 27, 25), (2, 25, 2000, 34, 32);

INSERT INTO ult_bond_resistance (Fam_drilling_ID, Rebar_diam, C12_15, C16_20, C20_25, C25_30, C30_37, C35_45, C40_50, C45_55, C50_60)
  SELECT Fam_drilling_ID, diameter, 1.6, 2.0, 2.3, 2.7, 3.0, 3.4, 3.7, 4.0, 4.3 FROM drilling_method_diam;

INSERT INTO amplification_factor (Fam_drilling_ID, Rebar_diam, C12_15, C16_20, C20_25, C25_30, C30_37, C35_45, C40_50, C45_55, C50_60)
  SELECT Fam_drilling_ID, diameter, 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 1.0 FROM drilling_method_diam;

INSERT INTO rebar_type VALUES (1, 'B500B', 500, 540, 5.0), (2, 'B450C', 450, 540, 7.5);
