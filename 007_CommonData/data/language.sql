-- language.sqlite: the words of each language, with one flag column per program that uses the word.
CREATE TABLE LanguageText (
  ID INTEGER PRIMARY KEY,
  LanguageID INTEGER NOT NULL,
  WordKey INTEGER NOT NULL,
  Text TEXT NOT NULL,
  tornevan INTEGER NOT NULL DEFAULT 0,
  muf INTEGER NOT NULL DEFAULT 0,
  zaldetix INTEGER NOT NULL DEFAULT 0,
  rebar INTEGER NOT NULL DEFAULT 0,
  etics INTEGER NOT NULL DEFAULT 0,
  mi INTEGER NOT NULL DEFAULT 0,
  launcher INTEGER NOT NULL DEFAULT 0
);
INSERT INTO LanguageText (LanguageID, WordKey, Text, tornevan, muf, zaldetix, rebar, etics, mi, launcher) VALUES
  (1, 1, 'File', 1, 1, 1, 1, 1, 1, 1),
  (1, 2, 'New', 1, 1, 1, 1, 1, 1, 1),
  (1, 3, 'Open', 1, 1, 1, 1, 1, 1, 1),
  (1, 4, 'Save', 1, 1, 1, 1, 1, 1, 1),
  (1, 5, 'Calculate', 1, 0, 0, 1, 0, 0, 0),
  (1, 6, 'Report', 1, 0, 0, 1, 0, 0, 0),
  (1, 7, 'Exit', 1, 1, 1, 1, 1, 1, 1),
  (1, 8, 'Settings', 0, 0, 0, 0, 0, 0, 1),
  (2, 1, 'Datei', 1, 1, 1, 1, 1, 1, 1),
  (2, 2, 'Neu', 1, 1, 1, 1, 1, 1, 1),
  (2, 3, 'Öffnen', 1, 1, 1, 1, 1, 1, 1),
  (2, 4, 'Speichern', 1, 1, 1, 1, 1, 1, 1),
  (2, 5, 'Berechnen', 1, 0, 0, 1, 0, 0, 0),
  (2, 6, 'Bericht', 1, 0, 0, 1, 0, 0, 0),
  (2, 7, 'Beenden', 1, 1, 1, 1, 1, 1, 1),
  (2, 8, 'Einstellungen', 0, 0, 0, 0, 0, 0, 1);
