-- For each open sales shipping document (TORDENIA_SSHH), the sales orders its lines ship (Info1, joined by the
-- separator), in TMP_GGIX for the statement after the CALL (the open documents report's sales-shipping grid).
CREATE PROCEDURE "TORDENIA_SP_GetGroupedInfoOpenTordeniaSalesShippingDocs" (IN sep NVARCHAR(10))
LANGUAGE SQLSCRIPT
AS
BEGIN
    DELETE FROM "TMP_GGIX";
    INSERT INTO "TMP_GGIX" ("DocEntry", "Info1")
    SELECT L."DocEntry", STRING_AGG(CAST(L."BaseEntry" AS NVARCHAR(20)), :sep)
    FROM (SELECT DISTINCT T1."DocEntry", T1."BaseEntry"
          FROM "TORDENIA_SSHL" T1
          INNER JOIN "TORDENIA_SSHH" T0 ON T0."DocEntry" = T1."DocEntry"
          WHERE T0."DocStatus" = 'O' AND T1."BaseEntry" IS NOT NULL) L
    GROUP BY L."DocEntry";
END
