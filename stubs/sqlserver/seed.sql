-- Seed of the SQL Server stand-in (sqlserver.py): the example site's CMS database JallavikCMS,
-- and in "master" the server's logins and databases. Loaded into in-memory SQLite at start.
ATTACH DATABASE ':memory:' AS master;
CREATE TABLE master.sql_logins (name TEXT, password TEXT);
INSERT INTO master.sql_logins VALUES ('cmsuser', 'cmspass');
CREATE TABLE master.databases (name TEXT);
INSERT INTO master.databases VALUES ('JallavikCMS');

CREATE TABLE assetservertable (
    id INTEGER PRIMARY KEY, servername TEXT, serverurl TEXT, port INTEGER,
    isdefault INTEGER, maxfilesizemb REAL, description TEXT);
INSERT INTO assetservertable VALUES
    (1, 'CMSWEB01', 'http://cmsweb01/assets', 80, 1, 250.0, 'Primary asset server'),
    (2, 'CMSWEB02', 'https://cmsweb02/assets', 443, 0, 512.5, NULL),
    (3, 'ARCHIVE01', 'http://archive01:8080/assets', 8080, 0, NULL, 'Archive store');

CREATE TABLE scheduler (
    taskid INTEGER PRIMARY KEY, taskname TEXT, tasktype TEXT, intervalminutes INTEGER,
    lastrun TEXT, nextrun TEXT, enabled INTEGER);
INSERT INTO scheduler VALUES
    (1, 'Publish Queue', 'Publishing', 5, '2024-05-14 09:55:00', '2024-05-14 10:00:00', 1),
    (2, 'Search Index Rebuild', 'Indexing', 1440, '2024-05-14 02:00:00', '2024-05-15 02:00:00', 1),
    (3, 'Expired Content Cleanup', 'Maintenance', 60, NULL, NULL, 0),
    (4, 'Link Checker', 'Reporting', 10080, '2024-05-12 03:30:00', '2024-05-19 03:30:00', 1);

CREATE TABLE settings (
    id INTEGER PRIMARY KEY, version TEXT, installdate TEXT, sitename TEXT,
    defaultlanguage TEXT, loglevel INTEGER, licensekey TEXT);
INSERT INTO settings VALUES
    (1, '9.2.0.73', '2023-11-02 14:21:07', 'Jallavik Intranet', 'en-US', 2, 'JCMS-4F2A-91C7-EXAMPLE');
