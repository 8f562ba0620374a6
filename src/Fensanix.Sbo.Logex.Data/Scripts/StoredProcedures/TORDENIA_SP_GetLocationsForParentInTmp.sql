-- The locations under a zone (or any storage element): the element itself at level 0, then its children level by level
-- (ParentCode, Code, Name, Level), in TMP_WhsLocationsSimple for the statement after the CALL.
CREATE PROCEDURE "TORDENIA_SP_GetLocationsForParentInTmp" (IN root_code NVARCHAR(50))
LANGUAGE SQLSCRIPT
AS
BEGIN
    DECLARE lvl INTEGER := 0;
    DECLARE found INTEGER := 0;
    DELETE FROM "TMP_WhsLocationsSimple";
    INSERT INTO "TMP_WhsLocationsSimple" ("ParentCode", "Code", "Name", "Level")
    SELECT "ParentCode", "Code", "Name", 0 FROM "TORDENIA_OSEL" WHERE "Code" = :root_code;
    SELECT COUNT(*) INTO found FROM "TMP_WhsLocationsSimple";
    WHILE :found > 0 DO
        INSERT INTO "TMP_WhsLocationsSimple" ("ParentCode", "Code", "Name", "Level")
        SELECT C."ParentCode", C."Code", C."Name", :lvl + 1
        FROM "TMP_WhsLocationsSimple" P
        INNER JOIN "TORDENIA_OSEL" C ON C."ParentCode" = P."Code"
        WHERE P."Level" = :lvl;
        lvl := :lvl + 1;
        SELECT COUNT(*) INTO found FROM "TMP_WhsLocationsSimple" WHERE "Level" = :lvl;
    END WHILE;
END
