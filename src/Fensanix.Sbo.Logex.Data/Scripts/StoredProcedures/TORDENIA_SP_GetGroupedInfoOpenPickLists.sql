-- For each open pick list (TORDENIA_PLHE) that users lock, their user codes (Info2, joined by the separator): the
-- user its header is locked by (LockedBy) and those of its lock rows (TORDENIA_PLLO), in TMP_GGIX for the statement
-- after the CALL (the open documents report's pick lists, the pick list provider's lock check).
CREATE PROCEDURE "TORDENIA_SP_GetGroupedInfoOpenPickLists" (IN sep NVARCHAR(10))
LANGUAGE SQLSCRIPT
AS
BEGIN
    DELETE FROM "TMP_GGIX";
    INSERT INTO "TMP_GGIX" ("DocEntry", "Info2")
    SELECT L."DocEntry", STRING_AGG(U."USER_CODE", :sep)
    FROM (SELECT T0."DocEntry", T0."LockedBy" AS "UserKey"
          FROM "TORDENIA_PLHE" T0
          WHERE T0."DocStatus" = 'O' AND T0."LockedBy" IS NOT NULL
          UNION
          SELECT T0."DocEntry", T1."UserSign"
          FROM "TORDENIA_PLHE" T0
          INNER JOIN "TORDENIA_PLLO" T1 ON T1."PickListDocEntry" = T0."DocEntry"
          WHERE T0."DocStatus" = 'O' AND T1."Canceled" = 'N') L
    INNER JOIN "OUSR" U ON U."INTERNAL_K" = L."UserKey"
    GROUP BY L."DocEntry";
END
