-- The grouped information of open documents a TORDENIA_SP_GetGroupedInfoOpen* procedure leaves for the statement after
-- its CALL (the session's own rows): the document (DocEntry) and its grouped values, joined by the CALL's separator.
CREATE GLOBAL TEMPORARY TABLE "TMP_GGIX" ("DocEntry" INTEGER NOT NULL, "Info1" NVARCHAR(5000), "Info2" NVARCHAR(5000)) ON COMMIT PRESERVE ROWS
