-- The open documents report's route grid: the open routes (TORDENIA_RTHE), all their header columns; the report narrows
-- them by their loading dock's warehouse (LoadingDock) and an item of their open proposals.
SELECT T0.*
FROM "TORDENIA_RTHE" T0
WHERE T0."DocStatus" = 'O'
