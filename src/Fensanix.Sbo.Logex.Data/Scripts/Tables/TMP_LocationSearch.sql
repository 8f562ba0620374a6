-- The labelled location tree TORDENIA_SP_GetLocationSearchTreeInTmp leaves for the statement after its CALL (the session's own rows).
CREATE GLOBAL TEMPORARY TABLE "TMP_LocationSearch" ("Code" NVARCHAR(50) NOT NULL, "TreeLabel" NVARCHAR(160), "PathLabel" NVARCHAR(5000), "Level" INTEGER NOT NULL) ON COMMIT PRESERVE ROWS
