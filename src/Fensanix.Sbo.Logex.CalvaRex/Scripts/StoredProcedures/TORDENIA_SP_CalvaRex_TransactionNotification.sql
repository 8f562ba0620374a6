-- CalvaRex's part of the ERP's transaction notification, in SQL Server's form, as CalvaRex's set-up
-- (AddUpdateScript.CalvaRex, a program of a SQL Server company) runs it over its SQL Server connection, each batch
-- between GO lines on its own: the procedure is made again on every run. It takes the host's parameters, as the
-- product's TORDENIA_SP_TransactionNotification does, so that the company's SBO_SP_TransactionNotification calls it
-- alike for every add (A), update (U), close (L), cancel (C) and removal (D) of a business object, in the transaction
-- of the change, which an error other than 0 refuses with its message. No code of CalvaRex's reads more of it: it
-- refuses no change.
IF OBJECT_ID(N'[dbo].[TORDENIA_SP_CalvaRex_TransactionNotification]', N'P') IS NOT NULL
	DROP PROCEDURE [dbo].[TORDENIA_SP_CalvaRex_TransactionNotification]
GO
CREATE PROCEDURE [dbo].[TORDENIA_SP_CalvaRex_TransactionNotification]
	@object_type nvarchar(30),				-- the business object's type
	@transaction_type nchar(1),				-- A, U, L, C or D
	@num_of_cols_in_key int,
	@list_of_key_cols_tab_del nvarchar(255),
	@list_of_cols_val_tab_del nvarchar(255),
	@error int OUTPUT,						-- 0: the change stands
	@error_message nvarchar(200) OUTPUT
AS
BEGIN
	SET @error = 0
	SET @error_message = N'Ok'
END
