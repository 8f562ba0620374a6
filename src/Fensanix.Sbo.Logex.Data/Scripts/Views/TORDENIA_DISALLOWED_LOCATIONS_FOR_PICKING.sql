-- The locations no stock is picked from (Code): those the updater gathers in the product's cache
-- TORDENIA_CDLP (production-line and move locations, the put-away lines' input and pick-to locations,
-- the line-up locations and the warehouses' logistic-carrier locations).
SELECT T0."Code"
FROM "TORDENIA_CDLP" T0
