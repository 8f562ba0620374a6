-- The bitwise exclusive or of two integers.
CREATE FUNCTION "TORDENIA_FN_XOR" (a int, b int)
RETURNS result int
LANGUAGE SQLSCRIPT
AS
BEGIN
	result := BITXOR(:a, :b);
END;
