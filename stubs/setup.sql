-- PostgreSQL's side of the SQL Server stand-in: the logins named in the code's connection
-- strings and in example/App.config, the time machines' database sql_time, and the database
-- gartatro (its tables come from src/DAL_SQL/schema.sql). Run again, it changes nothing.
SELECT format('CREATE ROLE %I LOGIN PASSWORD %L', u, p)
FROM (VALUES ('YOUR_DB_USER', 'YOUR_DB_PASSWORD'), ('<db-user>', '<db-password>'), ('YOUR_USER_ID', 'YOUR_PASSWORD'), ('gartatro', 'gartatro')) AS login(u, p)
WHERE NOT EXISTS (SELECT FROM pg_roles WHERE rolname = u) \gexec
SELECT 'CREATE DATABASE sql_time' WHERE NOT EXISTS (SELECT FROM pg_database WHERE datname = 'sql_time') \gexec
SELECT 'CREATE DATABASE gartatro OWNER gartatro' WHERE NOT EXISTS (SELECT FROM pg_database WHERE datname = 'gartatro') \gexec
\c sql_time
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp LANGUAGE sql AS 'SELECT localtimestamp';
