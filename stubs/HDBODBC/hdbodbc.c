/* Stand-in for the ERP host's HANA ODBC driver (HDBODBC / HDBODBC32): an ODBC driver that loads the
 * PostgreSQL ODBC driver (psqlodbcw.so) and hands every call on to it, the handles being that driver's.
 * It takes the host's connection string (SERVERNODE host:port, CURRENTSCHEMA, DATABASENAME, UID, PWD) to
 * the company database that stubs/db/setup.sh makes (one database per company, named and searched as
 * its schema), and the host's SQL forms in SQLExecDirect/SQLPrepare (hanasql.c). Without a CommLog
 * key in the connection string the PostgreSQL driver's communication log stays off; FENSANIX_ODBC_LOG=1
 * switches it on for a run; FENSANIX_DI_REDIRECT points a placeholder SERVERNODE at this machine (redirected()).
 * Built and registered by stubs/db/setup.sh. */
#include <ctype.h>
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sql.h>
#include <sqlext.h>
#include <sqlucode.h>

#ifndef FENSANIX_PSQLODBC
#define FENSANIX_PSQLODBC "psqlodbcw.so"
#endif

char *fensanix_hana_rewrite(const char *statement);
void fensanix_hana_free(char *sql);

/* The calls handed on unchanged: each name jumps to the PostgreSQL driver's function of that name. */
#define FORWARDED(X) \
    X(SQLAllocHandle) X(SQLBindCol) X(SQLBindParam) X(SQLBindParameter) X(SQLBrowseConnect) \
    X(SQLBrowseConnectW) X(SQLBulkOperations) X(SQLCancel) X(SQLCloseCursor) X(SQLColAttribute) \
    X(SQLColAttributeW) X(SQLColumnPrivileges) X(SQLColumnPrivilegesW) X(SQLColumns) X(SQLColumnsW) \
    X(SQLConnect) X(SQLConnectW) X(SQLCopyDesc) X(SQLDataSources) X(SQLDataSourcesW) X(SQLDescribeCol) \
    X(SQLDescribeColW) X(SQLDescribeParam) X(SQLDisconnect) X(SQLEndTran) X(SQLExecute) \
    X(SQLExtendedFetch) X(SQLFetch) X(SQLFetchScroll) X(SQLForeignKeys) X(SQLForeignKeysW) \
    X(SQLFreeHandle) X(SQLFreeStmt) X(SQLGetConnectAttr) X(SQLGetConnectAttrW) X(SQLGetCursorName) \
    X(SQLGetCursorNameW) X(SQLGetData) X(SQLGetDescField) X(SQLGetDescFieldW) X(SQLGetDescRec) \
    X(SQLGetDescRecW) X(SQLGetDiagField) X(SQLGetDiagFieldW) X(SQLGetDiagRec) X(SQLGetDiagRecW) \
    X(SQLGetEnvAttr) X(SQLGetFunctions) X(SQLGetStmtAttr) \
    X(SQLGetStmtAttrW) X(SQLGetTypeInfo) X(SQLGetTypeInfoW) X(SQLMoreResults) X(SQLNativeSql) \
    X(SQLNativeSqlW) X(SQLNumParams) X(SQLNumResultCols) X(SQLParamData) X(SQLPrimaryKeys) \
    X(SQLPrimaryKeysW) X(SQLProcedureColumns) X(SQLProcedureColumnsW) X(SQLProcedures) \
    X(SQLProceduresW) X(SQLPutData) X(SQLRowCount) X(SQLSetConnectAttr) X(SQLSetConnectAttrW) \
    X(SQLSetCursorName) X(SQLSetCursorNameW) X(SQLSetDescField) X(SQLSetDescFieldW) X(SQLSetDescRec) \
    X(SQLSetEnvAttr) X(SQLSetParam) X(SQLSetPos) X(SQLSetStmtAttr) X(SQLSetStmtAttrW) \
    X(SQLSpecialColumns) X(SQLSpecialColumnsW) X(SQLStatistics) X(SQLStatisticsW) \
    X(SQLTablePrivileges) X(SQLTablePrivilegesW) X(SQLTables) X(SQLTablesW)

#define POINTER(name) __attribute__((visibility("hidden"))) void *fwd_##name;
FORWARDED(POINTER)

#if defined(__x86_64__)
#define FUNCTION "@function"
#define JUMP(name) "jmp *fwd_" #name "(%rip)\n"
#elif defined(__aarch64__)
#define FUNCTION "%function"
#define JUMP(name) "adrp x16, fwd_" #name "\nldr x16, [x16, #:lo12:fwd_" #name "]\nbr x16\n"
#else
#error "hdbodbc.c: no forwarding jump for this architecture"
#endif
#define TRAMPOLINE(name) __asm__(".text\n.globl " #name "\n.type " #name ", " FUNCTION "\n" #name ":\n" JUMP(name) ".size " #name ", .-" #name "\n");
FORWARDED(TRAMPOLINE)

static SQLRETURN (*real_SQLDriverConnect)(SQLHDBC, SQLHWND, SQLCHAR *, SQLSMALLINT, SQLCHAR *, SQLSMALLINT, SQLSMALLINT *, SQLUSMALLINT);
static SQLRETURN (*real_SQLDriverConnectW)(SQLHDBC, SQLHWND, SQLWCHAR *, SQLSMALLINT, SQLWCHAR *, SQLSMALLINT, SQLSMALLINT *, SQLUSMALLINT);
static SQLRETURN (*real_SQLExecDirect)(SQLHSTMT, SQLCHAR *, SQLINTEGER);
static SQLRETURN (*real_SQLExecDirectW)(SQLHSTMT, SQLWCHAR *, SQLINTEGER);
static SQLRETURN (*real_SQLPrepare)(SQLHSTMT, SQLCHAR *, SQLINTEGER);
static SQLRETURN (*real_SQLPrepareW)(SQLHSTMT, SQLWCHAR *, SQLINTEGER);
static SQLRETURN (*real_SQLGetInfo)(SQLHDBC, SQLUSMALLINT, SQLPOINTER, SQLSMALLINT, SQLSMALLINT *);
static SQLRETURN (*real_SQLGetInfoW)(SQLHDBC, SQLUSMALLINT, SQLPOINTER, SQLSMALLINT, SQLSMALLINT *);

/* Stands for every call when the PostgreSQL driver cannot be loaded. */
static SQLRETURN unavailable(void) { return SQL_ERROR; }

__attribute__((constructor)) static void load(void)
{
    /* Its own symbols first, so that its calls between its functions stay inside it. */
    void *driver = dlopen(FENSANIX_PSQLODBC, RTLD_NOW | RTLD_LOCAL | RTLD_DEEPBIND);
    if (!driver)
        fprintf(stderr, "HDBODBC stand-in: %s\n", dlerror());
#define RESOLVE(name) if (!driver || !(fwd_##name = dlsym(driver, #name))) fwd_##name = (void *)unavailable;
    FORWARDED(RESOLVE)
#define REAL(name) *(void **)&real_##name = driver && dlsym(driver, #name) ? dlsym(driver, #name) : (void *)unavailable;
    REAL(SQLDriverConnect) REAL(SQLDriverConnectW) REAL(SQLExecDirect) REAL(SQLExecDirectW) REAL(SQLPrepare) REAL(SQLPrepareW)
    REAL(SQLGetInfo) REAL(SQLGetInfoW)
}

/* UTF-16 (SQLWCHAR) to UTF-8 and back. */
static char *utf8(const SQLWCHAR *w, long n)
{
    long i, o = 0;
    char *s;
    if (n < 0)
        for (n = 0; w[n]; n++) {}
    s = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        unsigned long c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80) s[o++] = (char)c;
        else if (c < 0x800) { s[o++] = (char)(0xC0 | c >> 6); s[o++] = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { s[o++] = (char)(0xE0 | c >> 12); s[o++] = (char)(0x80 | (c >> 6 & 0x3F)); s[o++] = (char)(0x80 | (c & 0x3F)); }
        else { s[o++] = (char)(0xF0 | c >> 18); s[o++] = (char)(0x80 | (c >> 12 & 0x3F)); s[o++] = (char)(0x80 | (c >> 6 & 0x3F)); s[o++] = (char)(0x80 | (c & 0x3F)); }
    }
    s[o] = 0;
    return s;
}

static SQLWCHAR *utf16(const char *s)
{
    const unsigned char *u = (const unsigned char *)s;
    SQLWCHAR *w = malloc((strlen(s) + 1) * sizeof(SQLWCHAR));
    size_t o = 0;
    while (*u) {
        unsigned long c = *u++;
        if (c >= 0xF0 && u[0] && u[1] && u[2]) { c = (c & 0x07) << 18 | (u[0] & 0x3F) << 12 | (u[1] & 0x3F) << 6 | (u[2] & 0x3F); u += 3; }
        else if (c >= 0xE0 && u[0] && u[1]) { c = (c & 0x0F) << 12 | (u[0] & 0x3F) << 6 | (u[1] & 0x3F); u += 2; }
        else if (c >= 0xC0 && u[0]) { c = (c & 0x1F) << 6 | (u[0] & 0x3F); u++; }
        if (c >= 0x10000) { w[o++] = (SQLWCHAR)(0xD800 + ((c - 0x10000) >> 10)); w[o++] = (SQLWCHAR)(0xDC00 + ((c - 0x10000) & 0x3FF)); }
        else w[o++] = (SQLWCHAR)c;
    }
    w[o] = 0;
    return w;
}

static char *copy(const SQLCHAR *s, long n)
{
    return n < 0 ? strdup((const char *)s) : strndup((const char *)s, (size_t)n);
}

static void append(char **out, const char *key, const char *value)
{
    size_t n = strlen(*out);
    int braces = strpbrk(value, ";{}") != NULL || (*value && (isspace((unsigned char)*value) || isspace((unsigned char)value[strlen(value) - 1])));
    *out = realloc(*out, n + strlen(key) + strlen(value) * 2 + 5);
    char *p = *out + n;
    p += sprintf(p, "%s=%s", key, braces ? "{" : "");
    for (; *value; value++) {
        *p++ = *value;
        if (braces && *value == '}') *p++ = '}';
    }
    strcpy(p, braces ? "};" : ";");
}

/* A schema name as HANA takes it: "Name" keeps its case, an unquoted name is upper case. */
static char *schema_name(const char *value)
{
    size_t n = strlen(value), i, o = 0;
    char *s = malloc(n + 1);
    if (n >= 2 && value[0] == '"' && value[n - 1] == '"') {
        for (i = 1; i + 1 < n; i++) {
            s[o++] = value[i];
            if (value[i] == '"' && value[i + 1] == '"') i++;
        }
    } else
        for (i = 0; i < n; i++) s[o++] = (char)toupper((unsigned char)value[i]);
    s[o] = 0;
    return s;
}

/* FENSANIX_DI_REDIRECT (host names separated by commas, the port ignored, or "*" for any) points such a SERVERNODE
 * at this machine's company as the DI API stand-in does: FENSANIX_COMPANY_SERVER (default 127.0.0.1:5432),
 * FENSANIX_COMPANY_DB (default SBOTEST) as its schema and login, FENSANIX_DB_PASSWORD (default fensanix). */
static const char *setting(const char *name, const char *fallback)
{
    const char *value = getenv(name);
    return value && *value ? value : fallback;
}

static int redirected(const char *in)
{
    const char *names = getenv("FENSANIX_DI_REDIRECT"), *p, *node = NULL;
    for (p = in; names && *p && !node; p++)
        if ((p == in || p[-1] == ';' || isspace((unsigned char)p[-1])) && strncasecmp(p, "SERVERNODE", 10) == 0) {
            const char *q = p + 10;
            while (isspace((unsigned char)*q)) q++;
            if (*q == '=') node = q + 1;
        }
    if (!node)
        return 0;
    while (isspace((unsigned char)*node) || *node == '{') node++;
    size_t host = strcspn(node, ":,;}");
    while (host > 0 && isspace((unsigned char)node[host - 1])) host--;
    for (p = names; *p; ) {
        while (*p == ',' || isspace((unsigned char)*p)) p++;
        size_t n = strcspn(p, ",");
        while (n > 0 && isspace((unsigned char)p[n - 1])) n--;
        if ((n == 1 && *p == '*') || (n == host && n > 0 && strncasecmp(p, node, n) == 0))
            return 1;
        p += strcspn(p, ",");
    }
    return 0;
}

/* The host's connection string as the PostgreSQL driver's: SERVERNODE host:port to Servername and
 * Port, the database named as CURRENTSCHEMA (else DATABASENAME, else the user) with the schema first in
 * its search path; other keys (DRIVER, UID, PWD, ...) as they are. */
static char *map_connection_string(const char *in)
{
    char *out = strdup(""), *schema = NULL, *database = NULL, *user = NULL;
    int log = 0, redirect = redirected(in);
    const char *p = in;
    while (*p) {
        const char *eq = strchr(p, '='), *end;
        if (!eq)
            break;
        char *key = strndup(p, (size_t)(eq - p)), *value, *k = key;
        while (isspace((unsigned char)*k)) k++;
        for (size_t n = strlen(k); n > 0 && isspace((unsigned char)k[n - 1]); n--) k[n - 1] = 0;
        p = eq + 1;
        if (*p == '{') {
            size_t o = 0;
            value = malloc(strlen(p) + 1);
            for (p++; *p && !(*p == '}' && p[1] != '}'); p++) {
                value[o++] = *p;
                if (*p == '}') p++;
            }
            value[o] = 0;
            if (*p) p++;
            end = strchr(p, ';');
            p = end ? end + 1 : p + strlen(p);
        } else {
            end = strchr(p, ';');
            value = strndup(p, end ? (size_t)(end - p) : strlen(p));
            p = end ? end + 1 : p + strlen(p);
        }
        if (redirect && (strcasecmp(k, "SERVERNODE") == 0 || strcasecmp(k, "CURRENTSCHEMA") == 0 || strcasecmp(k, "DATABASENAME") == 0 || strcasecmp(k, "UID") == 0 || strcasecmp(k, "PWD") == 0)) {
            free(value);
            value = strdup(strcasecmp(k, "SERVERNODE") == 0 ? setting("FENSANIX_COMPANY_SERVER", "127.0.0.1:5432")
                : strcasecmp(k, "PWD") == 0 ? setting("FENSANIX_DB_PASSWORD", "fensanix") : setting("FENSANIX_COMPANY_DB", "SBOTEST"));
        }
        if (strcasecmp(k, "SERVERNODE") == 0) {
            char *node = strndup(value, strcspn(value, ",;")), *colon = strrchr(node, ':');
            if (colon) {
                *colon = 0;
                append(&out, "Port", colon + 1);
            }
            append(&out, "Servername", node);
            free(node);
        } else if (strcasecmp(k, "CURRENTSCHEMA") == 0) {
            free(schema);
            schema = schema_name(value);
        } else if (strcasecmp(k, "DATABASENAME") == 0) {
            free(database);
            database = strdup(value);
        } else if (*k) {
            if (strcasecmp(k, "UID") == 0) { free(user); user = strdup(value); }
            if (strcasecmp(k, "CommLog") == 0 || strcasecmp(k, "Debug") == 0) log = 1;
            append(&out, k, value);
        }
        free(key);
        free(value);
    }
    const char *db = schema ? schema : database ? database : user;
    if (db) {
        append(&out, "Database", db);
        char *quoted = malloc(strlen(db) * 2 + 3), *q = quoted;
        *q++ = '"';
        for (const char *c = db; *c; c++) { *q++ = *c; if (*c == '"') *q++ = '"'; }
        strcpy(q, "\"");
        char *settings = malloc(strlen(quoted) + 40);
        sprintf(settings, "SET search_path TO %s, public, \"SYS\"", quoted);
        append(&out, "ConnSettings", settings);
        free(quoted);
        free(settings);
    }
    if (!log) {
        const char *on = getenv("FENSANIX_ODBC_LOG");
        append(&out, "CommLog", on && strcmp(on, "1") == 0 ? "1" : "0");
        append(&out, "Debug", "0");
    }
    free(schema);
    free(database);
    free(user);
    return out;
}

SQLRETURN SQL_API SQLDriverConnect(SQLHDBC hdbc, SQLHWND hwnd, SQLCHAR *in, SQLSMALLINT inLength, SQLCHAR *out,
                                   SQLSMALLINT outMax, SQLSMALLINT *outLength, SQLUSMALLINT completion)
{
    char *text = copy(in, inLength == SQL_NTS ? -1 : inLength), *mapped = map_connection_string(text);
    SQLRETURN ret = real_SQLDriverConnect(hdbc, hwnd, (SQLCHAR *)mapped, SQL_NTS, out, outMax, outLength, completion);
    free(text);
    free(mapped);
    return ret;
}

SQLRETURN SQL_API SQLDriverConnectW(SQLHDBC hdbc, SQLHWND hwnd, SQLWCHAR *in, SQLSMALLINT inLength, SQLWCHAR *out,
                                    SQLSMALLINT outMax, SQLSMALLINT *outLength, SQLUSMALLINT completion)
{
    char *text = utf8(in, inLength == SQL_NTS ? -1 : inLength), *mapped = map_connection_string(text);
    SQLWCHAR *wide = utf16(mapped);
    SQLRETURN ret = real_SQLDriverConnectW(hdbc, hwnd, wide, SQL_NTS, out, outMax, outLength, completion);
    free(text);
    free(mapped);
    free(wide);
    return ret;
}

static SQLRETURN statement(SQLRETURN (*call)(SQLHSTMT, SQLCHAR *, SQLINTEGER), SQLHSTMT hstmt, SQLCHAR *sql, SQLINTEGER length)
{
    char *text = copy(sql, length == SQL_NTS ? -1 : length), *rewritten = fensanix_hana_rewrite(text);
    SQLRETURN ret = call(hstmt, (SQLCHAR *)rewritten, SQL_NTS);
    free(text);
    fensanix_hana_free(rewritten);
    return ret;
}

static SQLRETURN statementW(SQLRETURN (*call)(SQLHSTMT, SQLWCHAR *, SQLINTEGER), SQLHSTMT hstmt, SQLWCHAR *sql, SQLINTEGER length)
{
    char *text = utf8(sql, length == SQL_NTS ? -1 : length), *rewritten = fensanix_hana_rewrite(text);
    SQLWCHAR *wide = utf16(rewritten);
    SQLRETURN ret = call(hstmt, wide, SQL_NTS);
    free(text);
    fensanix_hana_free(rewritten);
    free(wide);
    return ret;
}

SQLRETURN SQL_API SQLExecDirect(SQLHSTMT hstmt, SQLCHAR *sql, SQLINTEGER length) { return statement(real_SQLExecDirect, hstmt, sql, length); }
SQLRETURN SQL_API SQLPrepare(SQLHSTMT hstmt, SQLCHAR *sql, SQLINTEGER length) { return statement(real_SQLPrepare, hstmt, sql, length); }
SQLRETURN SQL_API SQLExecDirectW(SQLHSTMT hstmt, SQLWCHAR *sql, SQLINTEGER length) { return statementW(real_SQLExecDirectW, hstmt, sql, length); }
SQLRETURN SQL_API SQLPrepareW(SQLHSTMT hstmt, SQLWCHAR *sql, SQLINTEGER length) { return statementW(real_SQLPrepareW, hstmt, sql, length); }

/* The server's version (SQL_DBMS_VER) in the host's form major.minor.revision.patch.build, the VERSION
 * of the company's M_DATABASE (stubs/db/schema.sql); every other information type as the PostgreSQL
 * driver answers it. */
#define HANA_VERSION "2.00.070.00.0"

static SQLRETURN version(int wide, SQLPOINTER value, SQLSMALLINT max, SQLSMALLINT *length)
{
    size_t n = strlen(HANA_VERSION), unit = wide ? sizeof(SQLWCHAR) : 1, i, fit;
    if (length)
        *length = (SQLSMALLINT)(n * unit);
    if (!value || max < (SQLSMALLINT)unit)
        return value ? SQL_SUCCESS_WITH_INFO : SQL_SUCCESS;
    fit = (size_t)max / unit - 1 < n ? (size_t)max / unit - 1 : n;
    for (i = 0; i < fit; i++)
        if (wide) ((SQLWCHAR *)value)[i] = (SQLWCHAR)HANA_VERSION[i]; else ((char *)value)[i] = HANA_VERSION[i];
    if (wide) ((SQLWCHAR *)value)[fit] = 0; else ((char *)value)[fit] = 0;
    return fit < n ? SQL_SUCCESS_WITH_INFO : SQL_SUCCESS;
}

SQLRETURN SQL_API SQLGetInfo(SQLHDBC hdbc, SQLUSMALLINT type, SQLPOINTER value, SQLSMALLINT max, SQLSMALLINT *length)
{
    return type == SQL_DBMS_VER ? version(0, value, max, length) : real_SQLGetInfo(hdbc, type, value, max, length);
}

SQLRETURN SQL_API SQLGetInfoW(SQLHDBC hdbc, SQLUSMALLINT type, SQLPOINTER value, SQLSMALLINT max, SQLSMALLINT *length)
{
    return type == SQL_DBMS_VER ? version(1, value, max, length) : real_SQLGetInfoW(hdbc, type, value, max, length);
}
