-- The users locking a wave (TORDENIA_WAVE), their user codes joined by the separator (the wave workload's
-- "Locked by"): the user the wave is locked by (LockedBy) and those of its lock rows (TORDENIA_WALO).
CREATE FUNCTION "TORDENIA_FN_GetAllUsersLockingWave" (waveKey INT, sep NVARCHAR(10))
RETURNS result NVARCHAR(5000)
LANGUAGE SQLSCRIPT
AS
BEGIN
    SELECT STRING_AGG(U."USER_CODE", :sep ORDER BY U."USER_CODE") INTO result
    FROM (SELECT T0."LockedBy" AS "UserKey"
          FROM "TORDENIA_WAVE" T0
          WHERE T0."InternalKey" = :waveKey
          UNION
          SELECT T1."UserSign"
          FROM "TORDENIA_WALO" T1
          WHERE T1."WaveKey" = :waveKey AND T1."Canceled" = 'N') L
    INNER JOIN "OUSR" U ON U."INTERNAL_K" = L."UserKey";
END;
