CREATE TABLE PoolTable (ServerName nvarchar(50) NOT NULL PRIMARY KEY, ServerIP nvarchar(50), ServerAct int, ServStart datetime, ServEnd datetime);
INSERT INTO PoolTable VALUES ('web1', '127.0.0.1', 1, '2026-01-01 08:00:00', '2026-12-31 18:00:00');
