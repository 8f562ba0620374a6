-- The freight charges controller's charges (FGCONTR, parameter FC-VN): each freight charges definition
-- (@TORDENIA_FCDE: freight code, cost, shipping type, minimum document price) for every business partner
-- and country of its addresses (CRD1), with the address's tax code. The controller takes, per freight code,
-- the row of the highest minimum price the document reaches.
SELECT F."U_TORDENIA_FCDE" AS "FreightCode", F."U_TORDENIA_COST" AS "FreightCost", A."TaxCode",
	A."CardCode", A."Country" AS "CountryCode", F."U_TORDENIA_SHTY" AS "ShippingType",
	F."U_TORDENIA_MDPR" AS "MinimumDocumentPrice"
FROM "@TORDENIA_FCDE" F
CROSS JOIN (SELECT DISTINCT "CardCode", "Country", "TaxCode" FROM "CRD1") A
