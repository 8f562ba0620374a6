/* Stand-in for the ERP host's HANA ODBC driver (see hdbodbc.c): the HANA forms PostgreSQL has no
 * function or view for, rewritten as the DI API stand-in's HanaSql.Rewrite does
 * (stubs/Interop.SAPbobsCOM/Database.cs); tests/Fensanix.Tests/HanaOdbc/hana-sql-pairs.txt checks both.
 * SELECT TOP n, sequence.NEXTVAL/CURRVAL, ALTER TABLE ... ADD (...)/DROP (...)/ALTER (...), a table's
 * ROW/COLUMN store and ALTER PROCEDURE ... RECOMPILE, N'...' literals, COLUMN TABLE and HANA's type names
 * in definitions, CURRENT_UTCTIMESTAMP/CURRENT_UTCDATE, a sequence's RESET BY, a table name on UPDATE's
 * SET targets and the target table in UPDATE ... FROM, a table named unquoted in upper case, WITH HINT (...),
 * RENAME INDEX, CREATE TYPE ... AS TABLE, a CALL's number arguments, a quoted qualifier naming an unquoted alias,
 * ALTER TABLE ... DROP PRIMARY KEY, CREATE GLOBAL TEMPORARY TABLE, HH (the hour of the day) in a format,
 * WHILE ... DO ... END WHILE and DO BEGIN ... END blocks (their
 * results come back through cursors the block opens); here only, as the product sends them over the
 * direct connection alone, SQLScript's CREATE PROCEDURE / CREATE FUNCTION.
 * Other text in literals, quoted names and comments stays as it is. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { char *s; size_t n, cap; } text;

static void put(text *t, const char *s, size_t n)
{
    if (t->n + n + 1 > t->cap) {
        t->cap = (t->n + n + 1) * 2;
        t->s = realloc(t->s, t->cap);
    }
    memcpy(t->s + t->n, s, n);
    t->n += n;
    t->s[t->n] = 0;
}

static void puts_(text *t, const char *s) { put(t, s, strlen(s)); }

static int sp(char c) { return isspace((unsigned char)c); }
static int wordc(char c) { return isalnum((unsigned char)c) || c == '_' || (unsigned char)c >= 0x80; }
static int identc(char c) { return isalnum((unsigned char)c) || c == '_' || c == '$'; }
static int ident0(char c) { return isalpha((unsigned char)c) || c == '_'; }
static size_t ws(const char *s, size_t i) { while (s[i] && sp(s[i])) i++; return i; }

/* 1 for each byte that is SQL code (not in a literal, quoted name or comment). */
static char *code_mask(const char *s)
{
    size_t n = strlen(s), i = 0, end;
    char *mask = calloc(n + 1, 1);
    while (i < n) {
        char c = s[i];
        if (c == '\'' || c == '"') {
            end = i + 1;
            while (end < n) {
                if (s[end] == c) {
                    if (end + 1 < n && s[end + 1] == c) { end += 2; continue; }
                    end++;
                    break;
                }
                end++;
            }
        } else if (c == '-' && s[i + 1] == '-') {
            const char *e = strchr(s + i, '\n');
            end = e ? (size_t)(e - s) : n;
        } else if (c == '/' && s[i + 1] == '*') {
            const char *e = strstr(s + i + 2, "*/");
            end = e ? (size_t)(e - s) + 2 : n;
        } else {
            mask[i++] = 1;
            continue;
        }
        i = end;
    }
    return mask;
}

/* The word w (case-insensitive) at i, with word boundaries both sides; its end, or 0. */
static size_t word(const char *s, size_t i, const char *w)
{
    size_t n = strlen(w);
    if ((i > 0 && wordc(s[i - 1])) || strncasecmp(s + i, w, n) != 0 || wordc(s[i + n]))
        return 0;
    return i + n;
}

/* Words separated by one or more spaces ("COLUMN TABLE"); their end, or 0. */
static size_t words(const char *s, size_t i, const char *spec)
{
    char w[64];
    while (*spec) {
        size_t n = strcspn(spec, " ");
        memcpy(w, spec, n);
        w[n] = 0;
        if (!(i = word(s, i, w)))
            return 0;
        spec += n;
        if (*spec == ' ') {
            spec++;
            if (!sp(s[i]))
                return 0;
            i = ws(s, i);
        }
    }
    return i;
}

/* A quoted name ("a""b") at i; its end, or 0. */
static size_t quoted(const char *s, size_t i)
{
    if (s[i] != '"')
        return 0;
    for (i++; s[i]; i++)
        if (s[i] == '"') {
            if (s[i + 1] == '"') { i++; continue; }
            return i + 1;
        }
    return 0;
}

/* A quoted name or a run of non-space at i; its end, or 0. */
static size_t name_or_nonspace(const char *s, size_t i)
{
    size_t e = quoted(s, i);
    if (e && sp(s[e]))
        return e;
    for (e = i; s[e] && !sp(s[e]); e++) {}
    return e > i ? e : 0;
}

static size_t starts(const char *s, const char *spec) { return words(s, ws(s, 0), spec); }

static char *replace_range(char *sql, size_t from, size_t to, const char *with)
{
    text t = {0};
    put(&t, sql, from);
    puts_(&t, with);
    puts_(&t, sql + to);
    free(sql);
    return t.s;
}

/* HANA's ALTER TABLE t ROW / COLUMN (the table's store) and ALTER PROCEDURE p RECOMPILE change nothing
 * PostgreSQL keeps: each only checks, as the host does, that the table or procedure exists. */
static char *rewrite_store_or_recompile(char *sql)
{
    size_t p = starts(sql, "ALTER"), n, e, k;
    int table;
    if (!p || !sp(sql[p]))
        return sql;
    p = ws(sql, p);
    if ((e = word(sql, p, "TABLE")))
        table = 1;
    else if ((e = word(sql, p, "PROCEDURE")))
        table = 0;
    else
        return sql;
    if (!sp(sql[e]))
        return sql;
    n = ws(sql, e);
    if (!(e = name_or_nonspace(sql, n)) || !sp(sql[e]))
        return sql;
    k = ws(sql, e);
    if (!(table ? (word(sql, k, "ROW") || word(sql, k, "COLUMN")) : word(sql, k, "RECOMPILE")))
        return sql;
    const char *semicolon = strchr(sql + k, ';');
    if (semicolon && sql[ws(sql, (size_t)(semicolon - sql) + 1)])
        return sql;
    text t = {0};
    puts_(&t, "SELECT CAST(CAST('");
    for (size_t i = n; i < e; i++)
        put(&t, sql[i] == '\'' ? "''" : sql + i, 1 + (sql[i] == '\''));
    puts_(&t, table ? "' AS regclass) AS VARCHAR)" : "' AS regproc) AS VARCHAR)");
    free(sql);
    return t.s;
}

/* name.NEXTVAL / name.CURRVAL as nextval('name') / currval('name'). */
static char *rewrite_sequences(char *sql)
{
    char *mask = code_mask(sql);
    text t = {0};
    size_t copied = 0, i, e;
    puts_(&t, "");
    for (i = 0; sql[i]; i++) {
        int next = (e = word(sql, i, "NEXTVAL")) != 0;
        if (!mask[i] || (!next && !(e = word(sql, i, "CURRVAL"))))
            continue;
        size_t q = i, start, end;
        while (q > 0 && sp(sql[q - 1])) q--;
        if (q == 0 || sql[q - 1] != '.')
            continue;
        q--;
        while (q > 0 && sp(sql[q - 1])) q--;
        end = q;
        if (end > 0 && sql[end - 1] == '"') {
            start = end - 1;
            while (start > 0 && !mask[start - 1]) start--;
            if (sql[start] != '"' || start == end - 1 || start < copied)
                continue;
        } else {
            size_t run = end, k;
            while (run > 0 && identc(sql[run - 1])) run--;
            start = end;
            for (k = run; k < end; k++)
                if (ident0(sql[k]) && (k == 0 || !wordc(sql[k - 1]))) { start = k; break; }
            if (start == end || start < copied)
                continue;
        }
        put(&t, sql + copied, start - copied);
        puts_(&t, next ? "nextval('" : "currval('");
        for (size_t k = start; k < end; k++)
            put(&t, sql[k] == '\'' ? "''" : sql + k, 1 + (sql[k] == '\''));
        puts_(&t, "')");
        copied = e;
        i = e - 1;
    }
    puts_(&t, sql + copied);
    free(mask);
    free(sql);
    return t.s;
}

typedef size_t (*matcher)(const char *s, size_t i);

static size_t m_column_table(const char *s, size_t i) { return words(s, i, "COLUMN TABLE"); }
static size_t m_row_table(const char *s, size_t i) { return words(s, i, "ROW TABLE"); }
static size_t m_nvarchar(const char *s, size_t i) { return word(s, i, "NVARCHAR"); }
static size_t m_nchar(const char *s, size_t i) { return word(s, i, "NCHAR"); }
static size_t m_clob(const char *s, size_t i) { size_t e = word(s, i, "NCLOB"); return e ? e : word(s, i, "CLOB"); }
static size_t m_tinyint(const char *s, size_t i) { return word(s, i, "TINYINT"); }
static size_t m_seconddate(const char *s, size_t i) { return word(s, i, "SECONDDATE"); }
static size_t m_blob(const char *s, size_t i) { return word(s, i, "BLOB"); }
static size_t m_double(const char *s, size_t i)
{
    size_t e = word(s, i, "DOUBLE"), p;
    if (!e)
        return 0;
    p = ws(s, e);
    return p > e && strncasecmp(s + p, "PRECISION", 9) == 0 ? 0 : e;
}
static size_t m_cs(const char *s, size_t i)
{
    size_t e = i + 3;
    if ((i > 0 && wordc(s[i - 1])) || strncasecmp(s + i, "CS_", 3) != 0)
        return 0;
    while (isalpha((unsigned char)s[e]) || s[e] == '_') e++;
    return e > i + 3 && !wordc(s[e]) ? e : 0;
}
static size_t m_utctimestamp(const char *s, size_t i) { return word(s, i, "CURRENT_UTCTIMESTAMP"); }
static size_t m_utcdate(const char *s, size_t i) { return word(s, i, "CURRENT_UTCDATE"); }
static size_t m_national(const char *s, size_t i)
{
    return (i == 0 || !wordc(s[i - 1])) && (s[i] == 'N' || s[i] == 'n') && s[i + 1] == '\'' ? i + 1 : 0;
}

/* A string NULL (CAST(NULL AS NVARCHAR(n))), which HANA converts to the type of a UNION's other
 * branches (a date); PostgreSQL converts only an untyped NULL. */
static size_t m_string_null(const char *s, size_t i)
{
    size_t e = word(s, i, "CAST"), n;
    if (!e || s[e = ws(s, e)] != '(' || !(e = words(s, ws(s, e + 1), "NULL AS")) || !sp(s[e]))
        return 0;
    e = ws(s, e);
    if (!(n = word(s, e, "NVARCHAR")) && !(n = word(s, e, "VARCHAR")))
        return 0;
    if (s[e = ws(s, n)] == '(') {
        for (e = ws(s, e + 1); isdigit((unsigned char)s[e]); e++) {}
        if (s[e = ws(s, e)] != ')')
            return 0;
        e = ws(s, e + 1);
    }
    return s[e] == ')' ? e + 1 : 0;
}

/* A table's definition, whose non-national VARCHAR and CHAR columns keep the collation mssql."varchar"
 * (stubs/db/mssql.sql): it sorts as the database's own, and by it SQL Server's catalogue tells them from
 * NVARCHAR and NCHAR, which PostgreSQL keeps as the same types. */
static char *rewrite_char_columns(char *sql)
{
    char *mask;
    text t = {0};
    size_t copied = 0, i, e;
    if (!(e = starts(sql, "CREATE")) && !(e = starts(sql, "ALTER")))
        return sql;
    e = ws(sql, e);
    if (sql[e] == '/' && sql[e + 1] == '*') {
        char *end = strstr(sql + e + 2, "*/");
        if (!end)
            return sql;
        e = ws(sql, end - sql + 2);
    }
    if (!(i = words(sql, e, "TABLE")) && !(i = words(sql, e, "COLUMN TABLE")) && !(i = words(sql, e, "ROW TABLE")))
        return sql;
    mask = code_mask(sql);
    puts_(&t, "");
    for (i = 0; sql[i]; i++) {
        if (!mask[i] || (!(e = word(sql, i, "VARCHAR")) && !(e = word(sql, i, "CHAR"))))
            continue;
        if (sql[ws(sql, e)] == '(') {
            size_t d = ws(sql, ws(sql, e) + 1), n = d;
            while (isdigit((unsigned char)sql[n])) n++;
            if (n == d || sql[n = ws(sql, n)] != ')')
                continue;
            e = n + 1;
        }
        put(&t, sql + copied, e - copied);
        puts_(&t, " COLLATE mssql.\"varchar\"");
        copied = e;
        i = e - 1;
    }
    puts_(&t, sql + copied);
    free(mask);
    free(sql);
    return t.s;
}

static const struct { matcher match; const char *with; } s_words[] = {
    { m_string_null, "NULL" },
    { m_column_table, "TABLE" },
    { m_row_table, "TABLE" },
    { m_nvarchar, "VARCHAR" },
    { m_nchar, "CHAR" },
    { m_clob, "TEXT" },
    { m_tinyint, "SMALLINT" },
    { m_seconddate, "TIMESTAMP" },
    { m_blob, "BYTEA" },
    { m_double, "DOUBLE PRECISION" },
    { m_cs, "" },
    { m_utctimestamp, "(CURRENT_TIMESTAMP AT TIME ZONE 'UTC')" },
    { m_national, "" },
    { m_utcdate, "CAST(CURRENT_TIMESTAMP AT TIME ZONE 'UTC' AS DATE)" },
};

static char *replace_words(char *sql, matcher match, const char *with)
{
    char *mask = code_mask(sql);
    text t = {0};
    size_t copied = 0, i, e;
    puts_(&t, "");
    for (i = 0; sql[i]; i++)
        if (mask[i] && (e = match(sql, i))) {
            put(&t, sql + copied, i - copied);
            puts_(&t, with);
            copied = e;
            i = e - 1;
        }
    puts_(&t, sql + copied);
    free(mask);
    free(sql);
    return t.s;
}

/* The closing parenthesis (code) of the one opened just before i; its index, or -1. */
static long closing(const char *s, const char *mask, size_t i)
{
    int depth = 0;
    for (; s[i]; i++)
        if (mask[i]) {
            if (s[i] == '(') depth++;
            else if (s[i] == ')' && depth-- == 0) return (long)i;
        }
    return -1;
}

/* WITH HINT (...) is left out: PostgreSQL plans without hints. */
static char *rewrite_hints(char *sql)
{
    for (;;) {
        char *mask = code_mask(sql);
        size_t i, e = 0, p;
        long close = -1;
        for (i = 0; sql[i]; i++)
            if (mask[i] && (e = words(sql, i, "WITH HINT")) && sql[p = ws(sql, e)] == '(' && (close = closing(sql, mask, p + 1)) >= 0)
                break;
        free(mask);
        if (close < 0)
            return sql;
        while (i > 0 && sp(sql[i - 1])) i--;
        sql = replace_range(sql, i, (size_t)close + 1, "");
    }
}

/* The table named at q..e (quoted) follows LEFT, RIGHT or FULL [OUTER] JOIN in the code: 1, else 0. */
static int outer_joined(const char *sql, const char *mask, size_t q, size_t e)
{
    static const char *joins[] = { "LEFT JOIN", "LEFT OUTER JOIN", "RIGHT JOIN", "RIGHT OUTER JOIN", "FULL JOIN", "FULL OUTER JOIN" };
    size_t i, j, p;
    for (i = 0; sql[i]; i++)
        for (j = 0; mask[i] && j < sizeof joins / sizeof *joins; j++)
            if ((p = words(sql, i, joins[j])) && (p = ws(sql, p), quoted(sql, p) == p + (e - q)) && strncmp(sql + p, sql + q, e - q) == 0)
                return 1;
    return 0;
}

/* HANA's FOR UPDATE OF names columns ("T"."C", …), PostgreSQL's tables: the columns are left out. HANA
 * also locks the matched rows of an outer join's nullable side, which PostgreSQL refuses: those tables
 * are left out of the list, and the clause when none is left. */
static char *rewrite_for_update_of(char *sql)
{
    char *mask = code_mask(sql);
    size_t i, e = 0, q, c, from;
    text kept = {0};
    for (i = 0; sql[i]; i++)
        if (mask[i] && (e = words(sql, i, "FOR UPDATE OF")))
            break;
    free(mask);
    if (!sql[i])
        return sql;
    from = i;
    for (i = ws(sql, e); (q = quoted(sql, i)); i = ws(sql, i + 1)) {
        if (sql[q] == '.' && (c = quoted(sql, q + 1)))
            sql = replace_range(sql, q, c, "");
        if (sql[i = ws(sql, q)] != ',')
            break;
    }
    if (!quoted(sql, ws(sql, e)))
        return sql;
    mask = code_mask(sql);
    for (i = ws(sql, e); (q = quoted(sql, i)); i = ws(sql, i + 1)) {
        if (!outer_joined(sql, mask, i, q)) {
            puts_(&kept, kept.n ? ", " : "FOR UPDATE OF ");
            put(&kept, sql + i, q - i);
        }
        if (sql[i = ws(sql, q)] != ',')
            break;
    }
    free(mask);
    if (!kept.n)
        while (from > 0 && sp(sql[from - 1])) from--;
    sql = replace_range(sql, from, q ? q : i, kept.n ? kept.s : "");
    free(kept.s);
    return sql;
}

/* SELECT [DISTINCT] TOP n / TOP (n); its end, the number's place and length, or 0. */
static size_t match_top(const char *s, size_t i, size_t *distinct_end, size_t *num, size_t *numlen)
{
    size_t e = word(s, i, "SELECT"), p, d;
    if (!e)
        return 0;
    *distinct_end = e;
    if (!sp(s[e]))
        return 0;
    p = ws(s, e);
    if (strncasecmp(s + p, "DISTINCT", 8) == 0 && sp(s[p + 8])) {
        *distinct_end = p + 8;
        p = ws(s, p + 8);
    }
    if (strncasecmp(s + p, "TOP", 3) != 0)
        return 0;
    p = ws(s, p + 3);
    if (s[p] == '(') {
        p = ws(s, p + 1);
        for (d = p; isdigit((unsigned char)s[d]); d++) {}
        if (d == p)
            return 0;
        *num = p;
        *numlen = d - p;
        d = ws(s, d);
        return s[d] == ')' ? d + 1 : 0;
    }
    for (d = p; isdigit((unsigned char)s[d]); d++) {}
    if (d == p || wordc(s[d]))
        return 0;
    *num = p;
    *numlen = d - p;
    return d;
}

/* SELECT TOP n ... becomes SELECT ... LIMIT n, at the end of the SELECT's own level of parentheses. */
static char *rewrite_top(char *sql)
{
    for (;;) {
        char *mask = code_mask(sql);
        size_t i, last = 0, last_end = 0, dend = 0, num = 0, numlen = 0, d, nu, nl, e, end;
        int found = 0, depth = 0;
        for (i = 0; sql[i]; i++)
            if ((e = match_top(sql, i, &d, &nu, &nl))) {
                if (mask[i]) { found = 1; last = i; last_end = e; dend = d; num = nu; numlen = nl; }
                i = e - 1;
            }
        if (!found) {
            free(mask);
            return sql;
        }
        end = strlen(sql);
        for (i = last_end; sql[i]; i++) {
            if (!mask[i]) continue;
            if (sql[i] == '(') depth++;
            else if (sql[i] == ')' && depth-- == 0) { end = i; break; }
            else if (sql[i] == ';' && depth == 0) { end = i; break; }
        }
        free(mask);
        text t = {0};
        size_t head = end;
        while (head > 0 && sp(sql[head - 1])) head--;
        put(&t, sql, last);
        puts_(&t, "SELECT");
        put(&t, sql + last + 6, dend - last - 6);
        put(&t, sql + last_end, head > last_end ? head - last_end : 0);
        puts_(&t, " LIMIT ");
        put(&t, sql + num, numlen);
        puts_(&t, " ");
        puts_(&t, sql + end);
        free(sql);
        sql = t.s;
    }
}

/* A sequence's RESET BY (HANA's restart value after a database restart) is left out; an ALTER
 * SEQUENCE that held only it does nothing. */
static char *rewrite_reset_by(char *sql)
{
    size_t p, q, e;
    if (!starts(sql, "CREATE SEQUENCE") && !starts(sql, "ALTER SEQUENCE"))
        return sql;
    for (p = 0; sql[p]; p++) {
        if (!sp(sql[p]))
            continue;
        q = ws(sql, p);
        if (words(sql, q, "RESET BY")) {
            char *mask = code_mask(sql);
            int code = mask[q];
            free(mask);
            if (code)
                sql[p] = 0;
            break;
        }
        p = q - 1;
    }
    if ((e = starts(sql, "ALTER SEQUENCE")) && sp(sql[e])) {
        p = ws(sql, e);
        q = quoted(sql, p);
        for (int pass = 0; pass < 2; pass++) {
            if (pass == 1)
                for (q = p; sql[q] && !sp(sql[q]); q++) {}
            if (q > p) {
                size_t r = ws(sql, q);
                if (sql[r] == ';') r = ws(sql, r + 1);
                if (!sql[r]) {
                    free(sql);
                    return strdup("SELECT 1 WHERE FALSE");
                }
            }
        }
    }
    return sql;
}

/* An identifier [A-Za-z_][A-Za-z0-9_$]* at i; its end, or 0. */
static size_t ident(const char *s, size_t i)
{
    size_t e = i;
    if (!ident0(s[i]))
        return 0;
    while (identc(s[e])) e++;
    return e;
}

/* UPDATE t SET t.c = ... becomes UPDATE t SET c = ...: PostgreSQL takes no table name on a SET target. */
/* Where the statement's code starts, after white space and -- comment lines. */
static size_t after_line_comments(const char *s)
{
    size_t i = ws(s, 0);
    while (s[i] == '-' && s[i + 1] == '-') {
        const char *e = strchr(s + i, '\n');
        if (!e)
            return strlen(s);
        i = ws(s, (size_t)(e - s) + 1);
    }
    return i;
}

static char *rewrite_update_set_targets(char *sql)
{
    size_t u = words(sql, after_line_comments(sql), "UPDATE"), ns, ne, i;
    if (!u || !sp(sql[u]))
        return sql;
    ns = ws(sql, u);
    if (!(ne = quoted(sql, ns)) && !(ne = ident(sql, ns)))
        return sql;
    if (!sp(sql[ne]) || !word(sql, ws(sql, ne), "SET") || !sp(sql[ws(sql, ne) + 3]))
        return sql;
    char *mask = code_mask(sql);
    text t = {0};
    size_t copied = 0, len = ne - ns;
    puts_(&t, "");
    for (i = 0; sql[i]; i++) {
        size_t p;
        if (sql[i] == ',')
            p = ws(sql, i + 1);
        else if (word(sql, i, "SET") && sp(sql[i + 3]))
            p = ws(sql, i + 3);
        else
            continue;
        if (strncasecmp(sql + p, sql + ns, len) != 0)
            continue;
        size_t d = ws(sql, p + len), c, e;
        if (sql[d] != '.')
            continue;
        c = ws(sql, d + 1);
        if (!(e = quoted(sql, c)) && !(e = ident(sql, c)))
            continue;
        e = ws(sql, e);
        if (sql[e] != '=' || sql[e + 1] == '=')
            continue;
        if (mask[i]) {
            put(&t, sql + copied, p - copied);
            copied = c;
        }
        i = c - 1;
    }
    puts_(&t, sql + copied);
    free(mask);
    free(sql);
    return t.s;
}

static char *trimmed(const char *s, size_t n)
{
    while (n > 0 && sp(*s)) { s++; n--; }
    while (n > 0 && sp(s[n - 1])) n--;
    return strndup(s, n);
}

/* The rest of an ALTER (...) column definition after its type: [NOT] NULL, DEFAULT x; 1 when it matches. */
static int column_tail(const char *t, size_t *null_at, size_t *def_at)
{
    size_t p;
    *null_at = *def_at = 0;
    if (sp(*t)) {
        p = ws(t, 0);
        size_t e = 0;
        if (strncasecmp(t + p, "NOT", 3) == 0 && sp(t[p + 3]) && strncasecmp(t + ws(t, p + 3), "NULL", 4) == 0)
            e = ws(t, p + 3) + 4;
        else if (strncasecmp(t + p, "NULL", 4) == 0)
            e = p + 4;
        if (e) {
            size_t d;
            if (!t[e] || (t[e] == '\n' && !t[e + 1])) { *null_at = p; return 1; }
            if (sp(t[e]) && strncasecmp(t + (d = ws(t, e)), "DEFAULT", 7) == 0 && sp(t[d + 7])) {
                *null_at = p;
                *def_at = ws(t, d + 7) + 1;
                return 1;
            }
        }
    }
    if (sp(*t) && strncasecmp(t + (p = ws(t, 0)), "DEFAULT", 7) == 0 && sp(t[p + 7])) {
        *def_at = ws(t, p + 7) + 1;
        return 1;
    }
    return !*t || (*t == '\n' && !t[1]);
}

/* HANA's "c type [NOT] NULL [DEFAULT x]" as PostgreSQL's TYPE, SET/DROP NOT NULL and SET DEFAULT of column c. */
static void alter_column(text *out, const char *def)
{
    size_t ne = name_or_nonspace(def, 0), k, null_at = 0, def_at = 0;
    char *name = strndup(def, ne), *type;
    const char *rest = def + ws(def, ne);
    for (k = 0; rest[k] && !column_tail(rest + k, &null_at, &def_at); k++) {}
    column_tail(rest + k, &null_at, &def_at);
    type = trimmed(rest, k);
    puts_(out, name);
    puts_(out, " TYPE ");
    puts_(out, type);
    if (null_at) {
        puts_(out, ", ALTER COLUMN ");
        puts_(out, name);
        puts_(out, strncasecmp(rest + k + null_at, "NOT", 3) == 0 ? " SET NOT NULL" : " DROP NOT NULL");
    }
    if (def_at) {
        char *value = trimmed(rest + k + def_at - 1, strlen(rest + k + def_at - 1));
        puts_(out, ", ALTER COLUMN ");
        puts_(out, name);
        puts_(out, " SET DEFAULT ");
        puts_(out, value);
        free(value);
    }
    free(name);
    free(type);
}

/* UPDATE t SET ... FROM t [JOIN ...] [WHERE w]: PostgreSQL takes no target table in FROM, so the target gets an
 * alias and is matched to the FROM's t by its ctid, which lets SET read the joined tables too:
 * UPDATE t AS "_target" SET ... FROM t ... WHERE "_target".ctid = t.ctid [AND (w)]. */
static char *rewrite_update_from_target(char *sql)
{
    size_t u = words(sql, after_line_comments(sql), "UPDATE"), ns, ne, i, e, end, n;
    int depth = 0;
    if (!u || !sp(sql[u]))
        return sql;
    ns = ws(sql, u);
    if (!(ne = quoted(sql, ns)) && !(ne = ident(sql, ns)))
        return sql;
    if (!sp(sql[ne]) || !word(sql, ws(sql, ne), "SET"))
        return sql;
    n = ne - ns;
    char *mask = code_mask(sql);
    for (i = ne; sql[i]; i++) {
        if (!mask[i])
            continue;
        if (sql[i] == '(')
            depth++;
        else if (sql[i] == ')')
            depth--;
        else if (!depth && (e = word(sql, i, "FROM")) && sp(sql[e])) {
            size_t t0 = ws(sql, e);
            if (strncasecmp(sql + t0, sql + ns, n) != 0 || identc(sql[t0 + n]) || sql[t0 + n] == '"')
                continue;
            size_t w = 0, j;
            int d = 0;
            for (end = strlen(sql); end > i && (sp(sql[end - 1]) || sql[end - 1] == ';'); end--) {}
            for (j = i; j < end && !w; j++) {
                if (!mask[j])
                    continue;
                if (sql[j] == '(')
                    d++;
                else if (sql[j] == ')')
                    d--;
                else if (!d && word(sql, j, "WHERE"))
                    w = j;
            }
            text t = {0};
            put(&t, sql, ne);
            puts_(&t, " AS \"_target\"");
            put(&t, sql + ne, (w ? w : end) - ne);
            puts_(&t, w ? "WHERE \"_target\".ctid = " : " WHERE \"_target\".ctid = ");
            put(&t, sql + ns, n);
            puts_(&t, ".ctid");
            if (w) {
                size_t b = ws(sql, w + 5), z = end;
                puts_(&t, " AND (");
                put(&t, sql + b, z - b);
                puts_(&t, ")");
            }
            puts_(&t, sql + end);
            free(mask);
            free(sql);
            return t.s;
        }
    }
    free(mask);
    return sql;
}

/* ALTER TABLE t ADD (a ..., b ...) becomes ALTER TABLE t ADD COLUMN a ..., ADD COLUMN b ...; DROP and
 * ALTER likewise. */
static char *rewrite_alter_table(char *sql)
{
    size_t p = starts(sql, "ALTER"), ns, ne, a, open;
    const char *action;
    if (!p || !sp(sql[p]))
        return sql;
    p = ws(sql, p);
    if (sql[p] == '/' && sql[p + 1] == '*') {
        char *e = strstr(sql + p + 2, "*/");
        if (!e)
            return sql;
        p = ws(sql, (size_t)(e - sql) + 2);
    }
    if (!(p = word(sql, p, "TABLE")) || !sp(sql[p]))
        return sql;
    ns = ws(sql, p);
    if (!(ne = name_or_nonspace(sql, ns)) || !sp(sql[ne]))
        return sql;
    a = ws(sql, ne);
    if (strncasecmp(sql + a, "ADD", 3) == 0) { action = "ADD COLUMN "; open = a + 3; }
    else if (strncasecmp(sql + a, "DROP", 4) == 0) { action = "DROP COLUMN "; open = a + 4; }
    else if (strncasecmp(sql + a, "ALTER", 5) == 0) { action = "ALTER COLUMN "; open = a + 5; }
    else return sql;
    open = ws(sql, open);
    if (sql[open] != '(')
        return sql;
    char *mask = code_mask(sql);
    text t = {0};
    size_t start = open + 1, i, parts = 0;
    int depth = 0;
    long close = -1;
    puts_(&t, "ALTER TABLE ");
    put(&t, sql + ns, ne - ns);
    puts_(&t, " ");
    for (i = start; sql[i] && close < 0; i++) {
        if (!mask[i]) continue;
        if (sql[i] == '(') depth++;
        else if ((sql[i] == ')' && depth-- == 0) || (sql[i] == ',' && depth == 0)) {
            char *part = trimmed(sql + start, i - start);
            puts_(&t, parts++ ? ", " : "");
            puts_(&t, action);
            if (*action == 'A' && action[1] == 'L') alter_column(&t, part);
            else puts_(&t, part);
            free(part);
            if (sql[i] == ')') close = (long)i;
            start = i + 1;
        }
    }
    free(mask);
    if (close < 0) {
        free(t.s);
        return sql;
    }
    puts_(&t, sql + close + 1);
    free(sql);
    return t.s;
}

/* CREATE TYPE t AS TABLE (...) becomes the composite type CREATE TYPE t AS (...). */
static char *rewrite_table_type(char *sql)
{
    size_t p = starts(sql, "CREATE TYPE"), e, t;
    if (!p || !sp(sql[p]) || !(e = name_or_nonspace(sql, ws(sql, p))) || !sp(sql[e]))
        return sql;
    if (!(t = words(sql, ws(sql, e), "AS TABLE")) || sql[ws(sql, t)] != '(')
        return sql;
    return replace_range(sql, t - 5, ws(sql, t), "");
}

/* CREATE GLOBAL TEMPORARY [COLUMN|ROW] TABLE t (...) [ON COMMIT PRESERVE ROWS]: PostgreSQL has no global
 * temporary table (a name all sessions share, rows each session's own), so it stands as an unlogged table
 * whose rows all sessions share. */
static char *rewrite_global_temporary(char *sql)
{
    char *mask = code_mask(sql);
    size_t c = 0, p, k, e, end, i;
    while (sql[c] && (!mask[c] || sp(sql[c]))) c++;   /* comments before the statement */
    if (!(p = words(sql, c, "CREATE GLOBAL TEMPORARY")) || !sp(sql[p])) {
        free(mask);
        return sql;
    }
    k = ws(sql, p);
    if (((e = word(sql, k, "COLUMN")) || (e = word(sql, k, "ROW"))) && sp(sql[e]))
        k = ws(sql, e);
    if (!word(sql, k, "TABLE")) {
        free(mask);
        return sql;
    }
    for (end = strlen(sql); end > k && (sp(sql[end - 1]) || sql[end - 1] == ';'); end--) {}
    size_t cut = end;
    for (i = k; i < end; i++)
        if (mask[i] && sp(sql[i - 1]) && words(sql, i, "ON COMMIT PRESERVE ROWS") == end) {
            for (cut = i; cut > k && sp(sql[cut - 1]); cut--) {}
            break;
        }
    free(mask);
    text t = {0};
    put(&t, sql, c);
    puts_(&t, "CREATE UNLOGGED ");
    put(&t, sql + k, cut - k);
    puts_(&t, sql + end);
    free(sql);
    return t.s;
}

/* SQLScript's WHILE c DO ... END WHILE as PL/pgSQL's WHILE c LOOP ... END LOOP. */
static char *rewrite_while(char *sql)
{
    char *mask = code_mask(sql);
    text t = {0};
    size_t copied = 0, i, e;
    int in_while = 0;
    puts_(&t, "");
    for (i = 0; sql[i]; i++) {
        if (!mask[i])
            continue;
        if ((e = words(sql, i, "END WHILE")) || (in_while && (e = word(sql, i, "DO")))) {
            put(&t, sql + copied, i - copied);
            puts_(&t, in_while && word(sql, i, "DO") ? "LOOP" : "END LOOP");
            in_while = 0;
            copied = e;
            i = e - 1;
        } else if ((e = word(sql, i, "WHILE"))) {
            in_while = 1;
            i = e - 1;
        }
    }
    puts_(&t, sql + copied);
    free(mask);
    free(sql);
    return t.s;
}

/* DO BEGIN ... END: a PostgreSQL DO block; its DECLAREs go to the block's declarations, each SELECT
 * that returns rows opens a cursor of the block, and FETCH ALL after the block returns the rows. */
static char *rewrite_do_block(char *sql)
{
    size_t p = starts(sql, "DO BEGIN"), end, i, start, k = 0;
    if (!p)
        return sql;
    char *mask = code_mask(sql);
    for (end = strlen(sql); end > 0 && (sp(sql[end - 1]) || sql[end - 1] == ';'); end--) {}
    if (end < p + 3 || !mask[end - 3] || !word(sql, end - 3, "END")) {
        free(mask);
        return sql;
    }
    text decl = {0}, open = {0}, body = {0}, fetch = {0}, out = {0};
    char name[32];
    puts_(&decl, ""); puts_(&open, ""); puts_(&body, ""); puts_(&fetch, "");
    for (i = start = p; i <= end - 3; i++) {
        if (i < end - 3 && (!mask[i] || sql[i] != ';'))
            continue;
        char *whole = trimmed(sql + start, i - start), *stmt = whole, *smask = code_mask(whole);
        size_t d, j;
        int into = 0;
        start = i + 1;
        for (j = 0; whole[j] && (!smask[j] || sp(whole[j])); j++) {}   /* comments before the statement */
        stmt += j;
        memmove(smask, smask + j, strlen(stmt) + 1);
        if (!*stmt) { free(smask); free(whole); continue; }
        for (j = 0; stmt[j]; j++)   /* HANA's :variable is the variable itself */
            if (smask[j] && stmt[j] == ':' && (j == 0 || stmt[j - 1] != ':') && ident0(stmt[j + 1])) {
                memmove(stmt + j, stmt + j + 1, strlen(stmt + j));
                memmove(smask + j, smask + j + 1, strlen(stmt + j) + 1);
            }
        for (j = 0; stmt[j]; j++)
            if (smask[j] && word(stmt, j, "INTO")) into = 1;
        free(smask);
        if ((d = word(stmt, 0, "DECLARE"))) {
            puts_(&decl, stmt + ws(stmt, d));
            puts_(&decl, ";\n");
        } else if (word(stmt, 0, "SELECT") && !into) {
            snprintf(name, sizeof name, "fensanix_do_%zu", ++k);
            puts_(&decl, name); puts_(&decl, " refcursor := '"); puts_(&decl, name); puts_(&decl, "';\n");
            puts_(&open, "IF EXISTS (SELECT 1 FROM pg_cursors WHERE name = '"); puts_(&open, name);
            puts_(&open, "') THEN CLOSE "); puts_(&open, name); puts_(&open, "; END IF;\n");
            puts_(&body, "OPEN "); puts_(&body, name); puts_(&body, " FOR "); puts_(&body, stmt); puts_(&body, ";\n");
            puts_(&fetch, ";\nFETCH ALL FROM "); puts_(&fetch, name);
        } else {
            puts_(&body, stmt);
            puts_(&body, ";\n");
        }
        free(whole);
    }
    puts_(&out, "DO $fensanix_do$\nDECLARE\n");
    puts_(&out, decl.s); puts_(&out, "BEGIN\n"); puts_(&out, open.s); puts_(&out, body.s);
    puts_(&out, "END\n$fensanix_do$"); puts_(&out, fetch.s);
    free(decl.s); free(open.s); free(body.s); free(fetch.s); free(mask); free(sql);
    return out.s;
}

/* HANA folds an unquoted name to upper case, PostgreSQL to lower case: a table named unquoted in upper
 * case after FROM, JOIN, UPDATE or INSERT INTO (a name with an underscore, neither qualified nor called,
 * nor CURRENT_...) is quoted, so that it names the upper-case table. */
static char *rewrite_table_names(char *sql)
{
    char *mask = code_mask(sql);
    text t = {0};
    size_t copied = 0, i, e, n, k;
    int underscore, upper;
    puts_(&t, "");
    for (i = 0; sql[i]; i++) {
        if (!mask[i] || !((e = word(sql, i, "FROM")) || (e = word(sql, i, "JOIN")) || (e = word(sql, i, "UPDATE"))
                          || (e = words(sql, i, "INSERT INTO"))))
            continue;
        n = ws(sql, e);
        if (n == e || !isupper((unsigned char)sql[n]) || strncmp(sql + n, "CURRENT_", 8) == 0)
            continue;
        for (k = n, underscore = 0, upper = 1; identc(sql[k]); k++) {
            underscore |= sql[k] == '_';
            upper &= !islower((unsigned char)sql[k]);
        }
        if (!underscore || !upper || sql[k] == '.' || sql[k] == '(' || sql[k] == '"')
            continue;
        put(&t, sql + copied, n - copied);
        puts_(&t, "\"");
        put(&t, sql + n, k - n);
        puts_(&t, "\"");
        copied = k;
        i = k - 1;
    }
    puts_(&t, sql + copied);
    free(mask);
    free(sql);
    return t.s;
}

/* HANA folds an unquoted alias to upper case, so "C"."X" names the alias written c: a quoted upper-case
 * qualifier whose name stands in lower case, unquoted, in the statement's code is written as that word. */
static char *rewrite_quoted_aliases(char *sql)
{
    char *mask = code_mask(sql);
    text t = {0};
    size_t copied = 0, i, k, j, n;
    puts_(&t, "");
    for (i = 0; sql[i]; i++) {
        if (sql[i] != '"' || (i > 0 && !mask[i - 1]) || !isupper((unsigned char)sql[i + 1]))
            continue;
        for (k = i + 1; isupper((unsigned char)sql[k]) || isdigit((unsigned char)sql[k]) || sql[k] == '_'; k++) {}
        if (sql[k] != '"' || sql[k + 1] != '.')
            continue;
        n = k - i - 1;
        for (j = 0; sql[j]; j++) {
            size_t m;
            if (!mask[j] || (j > 0 && (identc(sql[j - 1]) || sql[j - 1] == '"')))
                continue;
            for (m = 0; m < n && sql[j + m] == (char)tolower((unsigned char)sql[i + 1 + m]); m++) {}
            if (m == n && !identc(sql[j + n]) && sql[j + n] != '"')
                break;
        }
        if (!sql[j])
            continue;
        put(&t, sql + copied, i - copied);
        put(&t, sql + j, n);
        copied = k + 1;
        i = k;
    }
    puts_(&t, sql + copied);
    free(mask);
    free(sql);
    return t.s;
}

/* RENAME INDEX a TO b as ALTER INDEX a RENAME TO b; nothing when b, cut to PostgreSQL's 63 characters
 * of a name, is a already (HANA keeps names of up to 127 characters). */
static char *rewrite_rename_index(char *sql)
{
    size_t p = starts(sql, "RENAME INDEX"), e, to, n;
    if (!p || !(e = name_or_nonspace(sql, ws(sql, p))) || !(to = words(sql, ws(sql, e), "TO")))
        return sql;
    const char *from = sql + ws(sql, p) + (sql[ws(sql, p)] == '"'), *into = sql + ws(sql, to) + (sql[ws(sql, to)] == '"');
    for (n = 0; n < 63 && from[n] && from[n] != '"' && from[n] == into[n]; n++) {}
    if (n == 63 || ((!from[n] || from[n] == '"') && (!into[n] || into[n] == '"'))) {
        free(sql);
        return strdup("SELECT 1 WHERE FALSE");
    }
    text t = {0};
    puts_(&t, "ALTER INDEX ");
    put(&t, sql + ws(sql, p), e - ws(sql, p));
    puts_(&t, " RENAME TO ");
    puts_(&t, sql + ws(sql, to));
    free(sql);
    return t.s;
}

/* CREATE PROCEDURE / CREATE FUNCTION in SQLScript (name (parameters) [RETURNS r type] ... AS [declarations]
 * BEGIN ... END) as a PL/pgSQL routine (CALL returns the OUT parameters as a row): a scalar function's
 * RETURNS r type becomes an OUT parameter r, the declarations before BEGIN and the DECLAREs of the body
 * the routine's DECLARE, and :variable the variable itself. */
static char *rewrite_sqlscript(char *sql)
{
    char *mask = code_mask(sql);
    size_t p = 0, e, name, open, close = 0, i, as = 0, begin = 0, end, start, ret = 0, depth = 0;
    int function;
    while (sql[p] && (!mask[p] || sp(sql[p]))) p++;
    function = words(sql, p, "CREATE FUNCTION") != 0;
    if (!(e = function ? words(sql, p, "CREATE FUNCTION") : words(sql, p, "CREATE PROCEDURE"))) {
        free(mask);
        return sql;
    }
    name = ws(sql, e);
    if (!(e = quoted(sql, name)))
        for (e = name; identc(sql[e]) || sql[e] == '.'; e++) {}
    open = ws(sql, e);
    if (e == name || sql[open] != '(') { free(mask); return sql; }
    for (i = open; sql[i]; i++) {
        if (!mask[i]) continue;
        if (sql[i] == '(') depth++;
        else if (sql[i] == ')' && --depth == 0) { close = i; break; }
    }
    for (i = close + 1; close && sql[i] && !as; i++)
        if (mask[i] && (i == 0 || !wordc(sql[i - 1]))) {
            if (!ret && function && word(sql, i, "RETURNS")) ret = ws(sql, word(sql, i, "RETURNS"));
            else if (word(sql, i, "AS")) as = word(sql, i, "AS");
        }
    for (i = as; as && sql[i] && !begin; i++)
        if (mask[i] && word(sql, i, "BEGIN")) begin = i;
    for (end = strlen(sql); end > 0 && (sp(sql[end - 1]) || sql[end - 1] == ';' || !mask[end - 1]); end--) {}
    if (!begin || end < begin + 8 || !word(sql, end - 3, "END")) { free(mask); return sql; }
    text out = {0}, decl = {0}, body = {0};
    put(&out, sql, p);
    put(&out, sql + p, name - p);
    put(&out, sql + name, e - name);
    puts_(&out, "(");
    for (i = start = open + 1, depth = 0; i <= close; i++) {   /* the parameters */
        if (!mask[i]) continue;
        if (sql[i] == '(') depth++;
        else if (sql[i] == ')' && depth) depth--;
        else if ((sql[i] == ',' && !depth) || i == close) {
            char *param = trimmed(sql + start, i - start);
            if (*param) {
                puts_(&out, start > open + 1 ? ", " : "");
                puts_(&out, param);
            }
            free(param);
            start = i + 1;
        }
    }
    if (ret) {   /* RETURNS r type, up to the next keyword of the header */
        for (i = ret; sql[i] && !word(sql, i, "LANGUAGE") && !word(sql, i, "SQL") && !word(sql, i, "READS")
             && !word(sql, i, "DETERMINISTIC") && !word(sql, i, "AS"); i++) {}
        char *r = trimmed(sql + ret, i - ret);
        puts_(&out, close > ws(sql, open + 1) ? ", OUT " : "OUT ");
        puts_(&out, r);
        free(r);
    }
    puts_(&out, ") LANGUAGE plpgsql AS $fensanix_sqlscript$\nDECLARE\n");
    char *d = trimmed(sql + as, begin - as);
    puts_(&decl, d);
    puts_(&decl, *d ? "\n" : "");
    free(d);
    puts_(&body, "");
    for (i = start = word(sql, begin, "BEGIN"); i <= end - 3; i++) {   /* the body's statements */
        if (i < end - 3 && (!mask[i] || sql[i] != ';')) continue;
        char *stmt = trimmed(sql + start, i - start);
        size_t dcl = word(stmt, 0, "DECLARE");
        text *to = dcl ? &decl : &body;
        puts_(to, stmt + (dcl ? ws(stmt, dcl) : 0));
        puts_(to, *stmt && i < end - 3 ? ";\n" : "\n");
        free(stmt);
        start = i + 1;
    }
    char *bmask = code_mask(body.s);
    for (i = 0; body.s[i]; i++)   /* HANA's :variable is the variable itself */
        if (bmask[i] && body.s[i] == ':' && (i == 0 || body.s[i - 1] != ':') && ident0(body.s[i + 1]))
            bmask[i] = 2;
    puts_(&out, decl.s ? decl.s : "");
    puts_(&out, "BEGIN\n");
    for (i = 0; body.s[i]; i++)
        if (bmask[i] != 2) put(&out, body.s + i, 1);
    puts_(&out, "END\n$fensanix_sqlscript$");
    free(bmask); free(decl.s); free(body.s); free(mask); free(sql);
    return out.s;
}

/* HANA converts a procedure's arguments to its parameters' types (15 to NVARCHAR); PostgreSQL picks a
 * procedure by the arguments' types, so a CALL's number arguments go as untyped literals ('15'). */
static char *rewrite_call_numbers(char *sql)
{
    char *mask = code_mask(sql);
    text t = {0};
    size_t copied = 0, i, e, n;
    puts_(&t, "");
    for (i = 0; sql[i]; i++) {
        if (!mask[i] || !(e = word(sql, i, "CALL")) || !sp(sql[e]))
            continue;
        e = ws(sql, e);
        if (!(n = quoted(sql, e)))
            for (n = e; ident0(sql[e]) && (identc(sql[n]) || sql[n] == '.'); n++) {}
        if (n == e || sql[n = ws(sql, n)] != '(')
            continue;
        for (i = n; sql[i] && !(mask[i] && sql[i] == ';'); i++) {
            size_t a, d;
            if (!mask[i] || (sql[i] != '(' && sql[i] != ','))
                continue;
            a = ws(sql, i + 1);
            d = a + (sql[a] == '-');
            if (!isdigit((unsigned char)sql[d]))
                continue;
            while (isdigit((unsigned char)sql[d])) d++;
            if (sql[d] == '.' && isdigit((unsigned char)sql[d + 1]))
                for (d++; isdigit((unsigned char)sql[d]); d++) {}
            if (sql[ws(sql, d)] != ',' && sql[ws(sql, d)] != ')')
                continue;
            put(&t, sql + copied, a - copied);
            puts_(&t, "'");
            put(&t, sql + a, d - a);
            puts_(&t, "'");
            copied = d;
        }
        if (!sql[i])
            break;
    }
    puts_(&t, sql + copied);
    free(mask);
    free(sql);
    return t.s;
}

/* HANA reads HH in a format (the second argument of TO_TIMESTAMP, TO_DATE, TO_VARCHAR ...) as the hour of
 * the day, PostgreSQL as the 12-hour clock's: it becomes HH24 (HH12 and HH24 stay). */
static char *rewrite_format_hours(char *sql)
{
    static const char *const functions[] = { "TO_DATE", "TO_TIME", "TO_SECONDDATE", "TO_TIMESTAMP", "TO_VARCHAR", "TO_NVARCHAR" };
    size_t n = strlen(sql), i, e, f, copied = 0;
    char *mask = code_mask(sql), *hour = calloc(n + 1, 1);
    text t = {0};
    for (i = 0; sql[i]; i++) {
        int depth = 0;
        for (e = 0, f = 0; mask[i] && !e && f < sizeof functions / sizeof functions[0]; f++)
            e = word(sql, i, functions[f]);
        if (!e || sql[e = ws(sql, e)] != '(')
            continue;
        /* the end of the first argument, then the literal after its comma */
        for (e++; sql[e] && !(mask[e] && !depth && (sql[e] == ',' || sql[e] == ')')); e++)
            if (mask[e])
                depth += (sql[e] == '(') - (sql[e] == ')');
        if (sql[e] != ',' || sql[e = ws(sql, e + 1)] != '\'')
            continue;
        for (e++; sql[e] && !mask[e]; e++)
            if (!strncasecmp(sql + e, "HH", 2) && strncmp(sql + e + 2, "12", 2) && strncmp(sql + e + 2, "24", 2))
                hour[e++ + 2] = 1;
    }
    puts_(&t, "");
    for (i = 0; i <= n; i++)
        if (hour[i]) {
            put(&t, sql + copied, i - copied);
            puts_(&t, "24");
            copied = i;
        }
    puts_(&t, sql + copied);
    free(hour);
    free(mask);
    free(sql);
    return t.s;
}

/* HANA's ALTER TABLE t DROP PRIMARY KEY: PostgreSQL drops a key by its constraint's name, which a DO block
 * looks up (an unquoted table name in upper case, as HANA folds it). */
static char *rewrite_drop_primary_key(char *sql)
{
    size_t p = starts(sql, "ALTER TABLE"), n, e, k, i;
    if (!p || !sp(sql[p]))
        return sql;
    n = ws(sql, p);
    if (!(e = name_or_nonspace(sql, n)) || !sp(sql[e]) || !(k = words(sql, ws(sql, e), "DROP PRIMARY KEY")))
        return sql;
    k = ws(sql, k);
    if (sql[k] && (sql[k] != ';' || sql[ws(sql, k + 1)]))
        return sql;
    text t = {0};
    puts_(&t, "DO $fensanix_pk$ BEGIN EXECUTE (SELECT format('ALTER TABLE %s DROP CONSTRAINT %I', CAST(c.conrelid AS regclass), c.conname) "
              "FROM pg_constraint c WHERE c.contype = 'p' AND c.conrelid = CAST('");
    if (sql[n] != '"')
        puts_(&t, "\"");
    for (i = n; i < e; i++) {
        char c = sql[n] == '"' ? sql[i] : (char)toupper((unsigned char)sql[i]);
        put(&t, c == '\'' ? "''" : &c, 1 + (c == '\''));
    }
    if (sql[n] != '"')
        puts_(&t, "\"");
    puts_(&t, "' AS regclass)); END $fensanix_pk$");
    free(sql);
    return t.s;
}

/* The statement in PostgreSQL's form, to be freed with fensanix_hana_free. */
char *fensanix_hana_rewrite(const char *statement)
{
    char *sql = strdup(statement ? statement : "");
    size_t w;
    if (!*sql)
        return sql;
    sql = rewrite_sqlscript(sql);
    sql = rewrite_global_temporary(sql);
    sql = rewrite_store_or_recompile(sql);
    sql = rewrite_sequences(sql);
    sql = rewrite_char_columns(sql);
    for (w = 0; w < sizeof s_words / sizeof s_words[0]; w++)
        sql = replace_words(sql, s_words[w].match, s_words[w].with);
    sql = rewrite_hints(sql);
    sql = rewrite_for_update_of(sql);
    sql = rewrite_top(sql);
    sql = rewrite_reset_by(sql);
    sql = rewrite_update_set_targets(sql);
    sql = rewrite_update_from_target(sql);
    sql = rewrite_table_names(sql);
    sql = rewrite_quoted_aliases(sql);
    sql = rewrite_alter_table(sql);
    sql = rewrite_rename_index(sql);
    sql = rewrite_table_type(sql);
    sql = rewrite_call_numbers(sql);
    sql = rewrite_format_hours(sql);
    sql = rewrite_while(sql);
    return rewrite_drop_primary_key(rewrite_do_block(sql));
}

void fensanix_hana_free(char *sql)
{
    free(sql);
}
