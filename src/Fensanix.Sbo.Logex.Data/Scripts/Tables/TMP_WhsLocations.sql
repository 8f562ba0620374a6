-- The locations of each warehouse TORDENIA_SP_GetWhsLocationsInTmp leaves for the statement after its CALL (the session's own rows).
CREATE GLOBAL TEMPORARY TABLE "TMP_WhsLocations" ("SboWhsCode" NVARCHAR(8) NOT NULL, "WhsCode" NVARCHAR(50) NOT NULL, "ParentCode" NVARCHAR(50), "Code" NVARCHAR(50) NOT NULL, "Name" NVARCHAR(100), "Level" INTEGER NOT NULL) ON COMMIT PRESERVE ROWS
