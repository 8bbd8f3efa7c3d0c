-- Database Touch: i terminali e i loro comportamenti.
-- Eseguire con SqlClientUtility.ExecuteSqlBatchFile sul database già creato.

CREATE TABLE terminali (
	t_cod									tinyint IDENTITY(1,1) NOT NULL PRIMARY KEY,
	t_id									tinyint NOT NULL UNIQUE,
	t_descr									nvarchar(50) NULL,
	t_modalita_esterna						bit NOT NULL DEFAULT 0,
	t_abilita_associazioni_term_ope_man		bit NOT NULL DEFAULT 0,
	t_abilita_associazioni_term_ope_lav		bit NOT NULL DEFAULT 0
)
GO

-- t_cod NULL: comportamento comune a tutti i terminali.
CREATE TABLE behaviors (
	beh_cod					int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	t_cod					tinyint NULL REFERENCES terminali (t_cod),
	beh_tipo				tinyint NOT NULL,
	beh_id					smallint NOT NULL,
	beh_abilitato			bit NOT NULL DEFAULT 0,
	beh_testo				nvarchar(255) NULL,
	beh_ui_control_value	nvarchar(255) NULL,
	beh_timer				int NOT NULL DEFAULT 0
)
GO
