-- Pairs of integers a procedure leaves for the statement after its CALL (the session's own rows): for
-- TORDENIA_SP_GetFirstPurchaseDeliveryNoteDocEntryInTmp a logistic unit (Key) and its first purchase delivery (Value).
CREATE GLOBAL TEMPORARY TABLE "TMP_IntInt" ("Key" INTEGER NOT NULL, "Value" INTEGER) ON COMMIT PRESERVE ROWS
