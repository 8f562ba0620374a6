-- The pick status of a wave (the wave workload's "Pick status", TordeniaWaveWorkloadForm): S (shipped) when all
-- its pick lists (TORDENIA_PLHE) are shipped, I (in progress) when one of them is further than ready (picked in
-- part or whole, packed, delivered …), else N (not started: not ready, partially ready or ready).
CREATE FUNCTION "TORDENIA_FN_GetWaveWorkLoadStatusFunction" (waveKey INT)
RETURNS result NVARCHAR(1)
LANGUAGE SQLSCRIPT
AS
BEGIN
    SELECT CASE WHEN MIN(CASE WHEN T0."PickListStatus" = 'S' THEN 1 ELSE 0 END) = 1 THEN 'S'
                WHEN MAX(CASE WHEN T0."PickListStatus" IN ('N', 'A', 'R') THEN 0 ELSE 1 END) = 1 THEN 'I'
                ELSE 'N' END INTO result
    FROM "TORDENIA_PLHE" T0
    WHERE T0."WaveKey" = :waveKey;
END;
