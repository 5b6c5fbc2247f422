-- Stand-in for SQL Server (with stubs/SqlServerStandIn): gives PostgreSQL what SQL Server has and the
-- site's SQL uses. Runs once on a new database, before the schema.
create domain datetime as timestamp(3);
create function isnull(anyelement, anyelement) returns anyelement language sql immutable as 'select coalesce($1, $2)';
create function isnull(timestamp, timestamp) returns timestamp language sql immutable as 'select coalesce($1, $2)';
create function getdate() returns timestamp language sql stable as 'select localtimestamp';
create operator + (leftarg = text, rightarg = text, function = textcat);
-- convert(varchar(n), value, style), which the provider rewrites to ms_convert(n, value, style):
-- style 102 is yyyy.mm.dd, 106 is dd mon yyyy.
create function ms_convert(n int, value timestamp, style int) returns varchar language sql immutable as
  'select left(case style when 102 then to_char(value, ''YYYY.MM.DD'') when 106 then to_char(value, ''DD Mon YYYY'') else value::text end, n)';
