-- The storage elements of each product warehouse: the warehouse's own element at level 0, then its children
-- level by level, each with the warehouse's ERP and product codes (SboWhsCode, WhsCode, ParentCode, Code, Name,
-- Level), in TMP_WhsLocations for the statement after the CALL.
CREATE PROCEDURE "TORDENIA_SP_GetWhsLocationsInTmp" ()
LANGUAGE SQLSCRIPT
AS
BEGIN
    DECLARE lvl INTEGER := 0;
    DECLARE found INTEGER := 0;
    DELETE FROM "TMP_WhsLocations";
    INSERT INTO "TMP_WhsLocations" ("SboWhsCode", "WhsCode", "ParentCode", "Code", "Name", "Level")
    SELECT W."SboWhsCode", W."Code", E."ParentCode", E."Code", E."Name", 0
    FROM "TORDENIA_OSWH" W
    INNER JOIN "TORDENIA_OSEL" E ON E."Code" = W."Code";
    SELECT COUNT(*) INTO found FROM "TMP_WhsLocations";
    WHILE :found > 0 DO
        INSERT INTO "TMP_WhsLocations" ("SboWhsCode", "WhsCode", "ParentCode", "Code", "Name", "Level")
        SELECT P."SboWhsCode", P."WhsCode", C."ParentCode", C."Code", C."Name", :lvl + 1
        FROM "TMP_WhsLocations" P
        INNER JOIN "TORDENIA_OSEL" C ON C."ParentCode" = P."Code"
        WHERE P."Level" = :lvl;
        lvl := :lvl + 1;
        SELECT COUNT(*) INTO found FROM "TMP_WhsLocations" WHERE "Level" = :lvl;
    END WHILE;
END
