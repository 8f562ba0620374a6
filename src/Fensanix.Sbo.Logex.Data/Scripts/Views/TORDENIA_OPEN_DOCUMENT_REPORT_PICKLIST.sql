-- The open documents report's pick-list grid: the open pick lists (TORDENIA_PLHE), all their header columns; the report
-- narrows them by their destination location's warehouse (DestStorLocCode) and an item of their open lines,
-- and orders them by WaveKey.
SELECT T0.*
FROM "TORDENIA_PLHE" T0
WHERE T0."DocStatus" = 'O'
