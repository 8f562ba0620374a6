-- Every storage element with its label "Name ( Code )" and its path from the root "Root//…//Code//" (Code,
-- TreeLabel, PathLabel), roots first, in TMP_LocationSearch for the statement after the CALL (the structure
-- editor's search).
CREATE PROCEDURE "TORDENIA_SP_GetLocationSearchTreeInTmp" ()
LANGUAGE SQLSCRIPT
AS
BEGIN
    DECLARE lvl INTEGER := 0;
    DECLARE found INTEGER := 0;
    DELETE FROM "TMP_LocationSearch";
    INSERT INTO "TMP_LocationSearch" ("Code", "TreeLabel", "PathLabel", "Level")
    SELECT "Code", "Name" || ' ( ' || "Code" || ' )', "Code" || '//', 0 FROM "TORDENIA_OSEL" WHERE "ParentCode" IS NULL;
    SELECT COUNT(*) INTO found FROM "TMP_LocationSearch";
    WHILE :found > 0 DO
        INSERT INTO "TMP_LocationSearch" ("Code", "TreeLabel", "PathLabel", "Level")
        SELECT C."Code", C."Name" || ' ( ' || C."Code" || ' )', P."PathLabel" || C."Code" || '//', :lvl + 1
        FROM "TMP_LocationSearch" P
        INNER JOIN "TORDENIA_OSEL" C ON C."ParentCode" = P."Code"
        WHERE P."Level" = :lvl;
        lvl := :lvl + 1;
        SELECT COUNT(*) INTO found FROM "TMP_LocationSearch" WHERE "Level" = :lvl;
    END WHILE;
END
