-- For each logistic unit received on a purchase delivery note (ERP object 20), the first such delivery note
-- (Key: the unit, Value: its DocEntry), from the inventory details, in TMP_IntInt for the statement after the
-- CALL (the inventory report with purchase delivery data).
CREATE PROCEDURE "TORDENIA_SP_GetFirstPurchaseDeliveryNoteDocEntryInTmp" ()
LANGUAGE SQLSCRIPT
AS
BEGIN
    DELETE FROM "TMP_IntInt";
    INSERT INTO "TMP_IntInt" ("Key", "Value")
    SELECT "LogUnitIdentKey", MIN("DocEntry")
    FROM "TORDENIA_INVD"
    WHERE "TransType" = '20' AND "LogUnitIdentKey" IS NOT NULL
    GROUP BY "LogUnitIdentKey";
END
