-- The bill of materials TORDENIA_SP_GetRecursiveBoMInTmp leaves for the statement after its CALL (the session's own rows).
CREATE GLOBAL TEMPORARY TABLE "TMP_RecursiveBoM" ("Father" NVARCHAR(50), "Code" NVARCHAR(50) NOT NULL, "Quantity" DECIMAL(19,6), "Level" INTEGER NOT NULL) ON COMMIT PRESERVE ROWS
