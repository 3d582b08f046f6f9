-- launcherdb.sqlite: the distribution's company, the modules it offers, each module's settings and the
-- languages. Images are blank placeholders: a 1x1 white PNG, and a 16x16 white icon where code makes an Icon.
CREATE TEMP TABLE Blank (png BLOB, ico BLOB);
INSERT INTO Blank VALUES (X'89504E470D0A1A0A0000000D4948445200000001000000010802000000907753DE0000000C4944415478DA63F8FFFF3F0005FE02FE331295140000000049454E44AE426082',
  X'0000010001001010020001000100B0000000160000002800000010000000200000000100010000000000000000000000000000000000020000000000000000000000FFFFFF00FFFF0000FFFF0000FFFF0000FFFF0000FFFF0000FFFF0000FFFF0000FFFF0000FFFF0000FFFF0000FFFF0000FFFF0000FFFF0000FFFF0000FFFF0000FFFF000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000');

CREATE TABLE Company (
  ID INTEGER PRIMARY KEY,
  name TEXT,
  logo BLOB,
  splash BLOB,
  printLogo BLOB,
  UpdateUrl TEXT,
  launcherIcon BLOB,
  launcherName TEXT,
  password TEXT,
  website TEXT
);
INSERT INTO Company (ID, name, logo, splash, printLogo, UpdateUrl, launcherIcon, launcherName, password, website)
  SELECT 1, 'Engineering Suite', png, png, png, '', ico, 'Engineering Suite', '', '' FROM Blank;

-- One row: which modules this distribution offers (1 = offered). No ID column, because
-- LauncherData joins this row to the Company row and reads ID from the join.
CREATE TABLE Abilitation (
  ACPabilitation INTEGER NOT NULL DEFAULT 0,
  MUFabilitation INTEGER NOT NULL DEFAULT 0,
  MUCabilitation INTEGER NOT NULL DEFAULT 0,
  REBabilitation INTEGER NOT NULL DEFAULT 0,
  ETICSabilitation INTEGER NOT NULL DEFAULT 0,
  MIabilitation INTEGER NOT NULL DEFAULT 0,
  RAILINGabilitation INTEGER NOT NULL DEFAULT 0
);
INSERT INTO Abilitation (ACPabilitation, MUFabilitation, MUCabilitation, REBabilitation, ETICSabilitation, MIabilitation, RAILINGabilitation)
  VALUES (1, 0, 1, 1, 0, 0, 0);

-- program_ID is the number of CommonData.ProgramType. printLogo defaults to the blank PNG, since
-- SQLiteData.InsertProgramsettings does not write it.
CREATE TABLE Program_Settings (
  program_ID INTEGER PRIMARY KEY,
  programName TEXT,
  buttonLogo BLOB,
  logo BLOB,
  splash BLOB,
  intro BLOB,
  icon BLOB,
  printLogo BLOB DEFAULT X'89504E470D0A1A0A0000000D4948445200000001000000010802000000907753DE0000000C4944415478DA63F8FFFF3F0005FE02FE331295140000000049454E44AE426082'
);
INSERT INTO Program_Settings (program_ID, programName, buttonLogo, logo, splash, intro, icon, printLogo)
  SELECT 1, 'TORNEVAN', png, png, png, png, ico, png FROM Blank UNION ALL
  SELECT 3, 'ZALDETIX', png, png, png, png, ico, png FROM Blank UNION ALL
  SELECT 4, 'REB', png, png, png, png, ico, png FROM Blank;

-- One <ProgramType>_abilitation column per module: 1 if the module offers the language.
CREATE TABLE Languages (
  ID INTEGER PRIMARY KEY,
  Name TEXT,
  Flag BLOB,
  Code TEXT,
  TORNEVAN_abilitation INTEGER NOT NULL DEFAULT 0,
  MUF_abilitation INTEGER NOT NULL DEFAULT 0,
  ZALDETIX_abilitation INTEGER NOT NULL DEFAULT 0,
  REB_abilitation INTEGER NOT NULL DEFAULT 0,
  ETICS_abilitation INTEGER NOT NULL DEFAULT 0,
  MI_abilitation INTEGER NOT NULL DEFAULT 0
);
INSERT INTO Languages (ID, Name, Flag, Code, TORNEVAN_abilitation, MUF_abilitation, ZALDETIX_abilitation, REB_abilitation, ETICS_abilitation, MI_abilitation)
  SELECT 1, 'English', png, 'en', 1, 0, 1, 1, 0, 0 FROM Blank UNION ALL
  SELECT 2, 'Deutsch', png, 'de', 1, 0, 1, 1, 0, 0 FROM Blank;
