-- datafile.sqlite: the TORNEVAN anchor datafile (003 Datafile.Load and the readers it calls).
-- One family of torque-controlled expansion anchors (M10, M12, M16) in galvanised steel 8.8,
-- approved for design to EN 1992-4. Resistances in kN, moments in Nm, lengths in mm.
-- The joined tables (datafile_temperature, datafile_reinforcement, anchor_fire, anchor_seis) hold
-- no ID column of their own beyond what the readers alias, because a repeated column name keeps
-- the value of the last table.

CREATE TABLE datafile (ID INTEGER PRIMARY KEY, UserID INTEGER, Name TEXT);
CREATE TABLE datafile_temperature (DatafileID INTEGER, TempService REAL, TempShort REAL, TempLong REAL, DryWetFlood INTEGER);
CREATE TABLE datafile_reinforcement (DatafileID INTEGER, CrackReinforcement INTEGER);

CREATE TABLE steel_coating (ID INTEGER PRIMARY KEY);
CREATE TABLE steel_coating_information (ID INTEGER PRIMARY KEY, steel_coatingID INTEGER, languageID INTEGER, name TEXT);

CREATE TABLE Family (ID INTEGER PRIMARY KEY, DatafileID INTEGER, ParentID INTEGER, Option INTEGER, Steel INTEGER,
  ImgID INTEGER, Divation INTEGER, Clamped INTEGER, CECCID INTEGER, InstallationID INTEGER, Sort INTEGER,
  YesNo INTEGER, DryWetFlood INTEGER, Seis_Approval INTEGER, Euro_Approval INTEGER, Etag_Approval INTEGER,
  Fire_Approval INTEGER, ClampedInCompr INTEGER, NoClampedInCompr INTEGER);
CREATE TABLE family_information (ID INTEGER PRIMARY KEY, familyID INTEGER, languageID INTEGER, Approval TEXT,
  Type TEXT, Anchor TEXT, Text TEXT, PdfID INTEGER, PdfApprovalID INTEGER);
CREATE TABLE temperature (ID INTEGER PRIMARY KEY, FamilyID INTEGER, DatafileID INTEGER, TempKey INTEGER,
  MinTemp REAL, ShortTerm REAL, LongTerm REAL);

CREATE TABLE anchor (ID INTEGER PRIMARY KEY, FamilyID INTEGER, DatafileID INTEGER, ParentID INTEGER, Dim TEXT, SortDim REAL,
  Scmin REAL, Sccr REAL, Ccmin REAL, Cccr REAL, Smin REAL, Scr REAL, Cmin REAL, Ccr REAL,
  Fcrk REAL, Frk REAL, Gammafrk REAL,
  Nrks REAL, Gammanrks REAL, Ncrkp REAL, Nrkp REAL, Gammanrkp REAL,
  Scrsp REAL, Ccrsp REAL, Gammacrsp REAL, Gammacrspc REAL, Gammacrspf REAL, Gammacrspcf REAL,
  Scrn REAL, Ccrn REAL, Gammanrkc REAL, N0rkc1 REAL, n0rksp_div3 TEXT, n0rksp_euro TEXT,
  Vrks REAL, Gammavrks REAL, M0rks REAL, Gammam0rks REAL, K REAL, Gammavrkcp REAL, Gammavrkc REAL, "If" REAL, "As" REAL,
  Psic3037 REAL, Psic4050 REAL, Psic5060 REAL, psic3037c REAL, psic4050c REAL, psic5060c REAL,
  D REAL, Dnom REAL, Ds REAL, Df REAL, H1 REAL, Hnom REAL, Heff REAL, Hmin REAL, Tinst REAL, Sw REAL, NutHeight REAL,
  psi0sus1 REAL, psi0sus2 REAL, psi0sus3 REAL, psi0sus4 REAL, psi0sus5 REAL,
  kucrn REAL, kcrn REAL, k51 REAL, definesplitting TEXT,
  Ccrncalcb1 REAL, Ccrncalcb2 REAL, Ccrncalcb3 REAL, Ccrncalcb4 REAL, Scrspcalcmab REAL, Scrspcalcmib REAL,
  Ccrncalcb REAL, Scrspcalcb REAL, hefcalc REAL, hefminb INTEGER, hefmaxb INTEGER, hmin2 INTEGER, MinSpacingEdge INTEGER);
CREATE TABLE anchor_seis (ID INTEGER PRIMARY KEY, anchorID INTEGER, Seis_Approved INTEGER, Seis_C1 INTEGER, Seis_C2 INTEGER,
  Nrks_seis_C1 REAL, Nrks_seis_C2 REAL, Gammanrks_seis REAL, Nrkp_seis_C1 REAL, Nrkp_seis_C2 REAL, Gammanrkp_seis REAL,
  Gammanrkc_seis REAL, Gammacrspc_seis REAL, Gammacrspcf_seis REAL, Vrks_seis_C1 REAL, Vrks_seis_C2 REAL, Gammavrks_seis REAL,
  K_seis REAL, Gammavrkcp_seis REAL, Gammavrkc_seis REAL, Undercut_seis INTEGER, MethodB_seis INTEGER,
  Gamma2_seis REAL, Gamma2drywet_seis REAL, Gamma2flooded_seis REAL, Psic3037_seis REAL, Psic4050_seis REAL, Psic5060_seis REAL);
CREATE TABLE anchor_fire (ID INTEGER PRIMARY KEY, anchorID INTEGER, Fire_Approved INTEGER, Fire_Smin REAL,
  Fire_NrksfiR30 REAL, Fire_NrksfiR60 REAL, Fire_NrksfiR90 REAL, Fire_NrksfiR120 REAL,
  Fire_NrkpfiR30 REAL, Fire_NrkpfiR60 REAL, Fire_NrkpfiR90 REAL, Fire_NrkpfiR120 REAL,
  Fire_tRkR30 REAL, Fire_tRkR60 REAL, Fire_tRkR90 REAL, Fire_tRkR120 REAL,
  Fire_VrksfiR30 REAL, Fire_VrksfiR60 REAL, Fire_VrksfiR90 REAL, Fire_VrksfiR120 REAL,
  Fire_M0rksfiR30 REAL, Fire_M0rksfiR60 REAL, Fire_M0rksfiR90 REAL, Fire_M0rksfiR120 REAL,
  Fire_GamaMfi REAL, Fire_Gammainst REAL, Fire_Gammainstdrywet REAL, Fire_Gammainstflooded REAL,
  Fire_Scrfi REAL, Fire_Ccrfi REAL, Fire_FRkfiR30 REAL, Fire_FRkfiR60 REAL, Fire_FRkfiR90 REAL, Fire_FRkfiR120 REAL);
CREATE TABLE anchor_temperature (ID INTEGER PRIMARY KEY, AnchorID INTEGER, Flood INTEGER, Cracked INTEGER, Nmm2 REAL,
  Factor REAL, Sort INTEGER, Seis INTEGER, Nmm2_seism_C1 REAL, Factor_seism_C1 REAL, Nmm2_seism_C2 REAL, Factor_seism_C2 REAL);
CREATE TABLE anchor_information (ID INTEGER PRIMARY KEY, anchorID INTEGER, languageID INTEGER, Text1 TEXT, Text2 TEXT, Secondary TEXT);
CREATE TABLE assortment (ID INTEGER PRIMARY KEY, AnchorID INTEGER, DatafileID INTEGER, FamilyID INTEGER, ParentID INTEGER,
  Letter TEXT, tfix REAL, tfixmax REAL, tfixmin REAL);
CREATE TABLE assortment_information (ID INTEGER PRIMARY KEY, assortmentID INTEGER, languageID INTEGER, ArtNr TEXT, RealName TEXT);

CREATE TABLE helpfiles (ID INTEGER PRIMARY KEY, wordID INTEGER);
CREATE TABLE carbon_steel (ID INTEGER PRIMARY KEY, userID INTEGER, Mat_Group TEXT, Category TEXT, Standard TEXT, Mat TEXT,
  E REAL, G REAL, ny REAL, gamma REAL, alfa REAL, beta_w REAL, fy_16 REAL, fu_16 REAL, fy_16_40 REAL, fu_16_40 REAL,
  eps_y_16_40 REAL, eps_u_16_40 REAL, fy_40_100 REAL, fu_40_100 REAL);
CREATE TABLE profile_family (ID INTEGER PRIMARY KEY, Family TEXT, Prof_ID INTEGER, Shape TEXT, Sort INTEGER, Image TEXT,
  Simmetrical INTEGER, Enabled INTEGER);
CREATE TABLE profile (ID INTEGER PRIMARY KEY, familyID INTEGER, Name TEXT, h REAL, b REAL, tw REAL, tf REAL, r1 REAL, r2 REAL,
  G REAL, A REAL, Iy REAL, Wy REAL, Wply REAL, iy1 REAL, Avz REAL, Iz REAL, Wz REAL, Wplz REAL, iz1 REAL, Zs REAL, Ys REAL);

INSERT INTO datafile VALUES (1, 0, 'Anchor datafile');
INSERT INTO datafile_temperature VALUES (1, -40, 40, 24, 0);
INSERT INTO datafile_reinforcement VALUES (1, 0);

INSERT INTO steel_coating VALUES (1);
INSERT INTO steel_coating_information VALUES (1, 1, 1, 'Carbon steel, zinc plated'), (2, 1, 2, 'Stahl, galvanisch verzinkt');

INSERT INTO Family VALUES (1, 1, 0, 1, 1, 0, 0, 1, 0, 0, 1, 1, 0, 0, 1, 1, 0, 1, 1);
INSERT INTO family_information VALUES
  (1, 1, 1, 'European Technical Assessment, option 1, cracked and uncracked concrete', 'Expansion anchor', 'Wedge anchor', 'Torque-controlled expansion anchor, galvanised steel 8.8', 1, 1),
  (2, 1, 2, 'Europäische Technische Bewertung, Option 1, gerissener und ungerissener Beton', 'Spreizdübel', 'Bolzenanker', 'Kraftkontrolliert spreizender Dübel, Stahl 8.8 galvanisch verzinkt', 1, 1);
INSERT INTO temperature VALUES (1, 1, 1, 1, -40, 40, 24), (2, 1, 1, 2, -40, 80, 50);

-- Columns in the order of CREATE TABLE anchor above.
INSERT INTO anchor VALUES
  (1, 1, 1, 0, 'M10', 10,
   55, 120, 55, 85, 55, 120, 55, 85,
   9, 12, 1.5,
   35, 1.5, 12, 20, 1.5,
   240, 120, 1.5, 1.5, 1.5, 1.5,
   180, 90, 1.5, 17.9, NULL, NULL,
   23, 1.25, 60, 1.25, 2, 1.5, 1.5, 60, 58,
   1.22, 1.41, 1.55, 1.22, 1.41, 1.55,
   10, 10, 10, 12, 75, 68, 60, 120, 45, 17, 8,
   NULL, NULL, NULL, NULL, NULL,
   11, 7.7, 1, NULL,
   0, 0, 0, 0, 0, 0, 0, 0, 60, NULL, NULL, NULL, NULL),
  (2, 1, 1, 0, 'M12', 12,
   60, 140, 60, 100, 60, 140, 60, 100,
   12, 16, 1.5,
   51, 1.5, 16, 25, 1.5,
   280, 140, 1.5, 1.5, 1.5, 1.5,
   210, 105, 1.5, 22.5, NULL, NULL,
   34, 1.25, 105, 1.25, 2, 1.5, 1.5, 70, 84.3,
   1.22, 1.41, 1.55, 1.22, 1.41, 1.55,
   12, 12, 12, 14, 90, 80, 70, 140, 60, 19, 10,
   NULL, NULL, NULL, NULL, NULL,
   11, 7.7, 1, NULL,
   0, 0, 0, 0, 0, 0, 0, 0, 70, NULL, NULL, NULL, NULL),
  (3, 1, 1, 0, 'M16', 16,
   70, 170, 70, 120, 70, 170, 70, 120,
   20, 25, 1.5,
   90, 1.5, 25, 35, 1.5,
   340, 170, 1.5, 1.5, 1.5, 1.5,
   255, 127.5, 1.5, 30.2, NULL, NULL,
   63, 1.25, 266, 1.25, 2, 1.5, 1.5, 85, 157,
   1.22, 1.41, 1.55, 1.22, 1.41, 1.55,
   16, 16, 16, 18, 110, 97, 85, 170, 110, 24, 13,
   NULL, NULL, NULL, NULL, NULL,
   11, 7.7, 1, NULL,
   0, 0, 0, 0, 0, 0, 0, 0, 85, NULL, NULL, NULL, NULL);

INSERT INTO anchor_information VALUES
  (1, 1, 1, 'M10 x 90', 'hef = 60 mm', ''), (2, 1, 2, 'M10 x 90', 'hef = 60 mm', ''),
  (3, 2, 1, 'M12 x 110', 'hef = 70 mm', ''), (4, 2, 2, 'M12 x 110', 'hef = 70 mm', ''),
  (5, 3, 1, 'M16 x 140', 'hef = 85 mm', ''), (6, 3, 2, 'M16 x 140', 'hef = 85 mm', '');
INSERT INTO assortment VALUES
  (1, 1, 1, 1, 0, 'A', 20, 20, 0), (2, 2, 1, 1, 0, 'A', 25, 25, 0), (3, 3, 1, 1, 0, 'A', 30, 30, 0);
INSERT INTO assortment_information VALUES
  (1, 1, 1, '100010', 'Wedge anchor M10 x 90'), (2, 1, 2, '', 'Bolzenanker M10 x 90'),
  (3, 2, 1, '100012', 'Wedge anchor M12 x 110'), (4, 2, 2, '', 'Bolzenanker M12 x 110'),
  (5, 3, 1, '100016', 'Wedge anchor M16 x 140'), (6, 3, 2, '', 'Bolzenanker M16 x 140');

INSERT INTO helpfiles VALUES (1, 5), (2, 6);
INSERT INTO carbon_steel VALUES
  (1, 0, 'Carbon steel', 'Structural', 'EN 10025-2', 'S235', 210000, 81000, 0.3, 78.5, 0.000012, 0.8, 235, 360, 225, 360, 0.00112, 0.15, 215, 360),
  (2, 0, 'Carbon steel', 'Structural', 'EN 10025-2', 'S355', 210000, 81000, 0.3, 78.5, 0.000012, 0.9, 355, 490, 345, 470, 0.00164, 0.15, 335, 470);
INSERT INTO profile_family VALUES (1, 'HEA', 1, 'I', 1, '', 1, 1);
INSERT INTO profile VALUES (1, 1, 'HEA 200', 190, 200, 6.5, 10, 18, 0, 42.3, 5383, 36920000, 388600, 429500, 82.8, 1808, 13360000, 133600, 203800, 49.8, 95, 100);
