-- The locations TORDENIA_SP_GetLocationsForParentInTmp leaves for the statement after its CALL (the session's own rows).
CREATE GLOBAL TEMPORARY TABLE "TMP_WhsLocationsSimple" ("ParentCode" NVARCHAR(50), "Code" NVARCHAR(50) NOT NULL, "Name" NVARCHAR(100), "Level" INTEGER NOT NULL) ON COMMIT PRESERVE ROWS
