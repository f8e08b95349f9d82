-- Schema of the TAZ-to-RSA database that Go reads (a SQLite file, through stubs/OleDb.cs).
-- RSAIndex runs 1..count in tblRSA, and every TAZ 1..count stands in vwTAZRSA.
CREATE TABLE tblRSA (RSAIndex INTEGER PRIMARY KEY, RSA INTEGER);
CREATE TABLE tblTAZ (TAZ INTEGER PRIMARY KEY, RSA INTEGER);
CREATE VIEW vwTAZRSA AS SELECT tblTAZ.TAZ, tblRSA.RSAIndex FROM tblTAZ INNER JOIN tblRSA ON tblTAZ.RSA = tblRSA.RSA;
