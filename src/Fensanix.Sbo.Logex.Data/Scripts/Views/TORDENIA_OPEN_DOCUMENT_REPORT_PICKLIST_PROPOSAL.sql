-- The open documents report's pick-list proposal grid: the open pick-list proposals (TORDENIA_PLPH), all their header columns;
-- the report narrows them by their destination location's warehouse (DestStorLocCode) and an item of their open lines.
SELECT T0.*
FROM "TORDENIA_PLPH" T0
WHERE T0."DocStatus" = 'O'
