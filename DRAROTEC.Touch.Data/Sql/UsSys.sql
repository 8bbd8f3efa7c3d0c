-- Database UsSys: Industria 4.0 (unità di misura, risorse, sensori e registrazioni).
-- Eseguire con SqlClientUtility.ExecuteSqlBatchFile sul database già creato.

CREATE TABLE unita_misura (
	um_cod		smallint IDENTITY(1,1) NOT NULL PRIMARY KEY,
	um_descr	nvarchar(50) NULL,
	um_simbolo	nvarchar(10) NULL
)
GO

CREATE TABLE risorse_industria_40 (
	ris40_cod	smallint IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ris40_id	uniqueidentifier NOT NULL,
	ris40_descr	nvarchar(100) NULL,
	ris40_stato	smallint NOT NULL DEFAULT 0
)
GO

CREATE TABLE sensori_industria_40 (
	sns40_cod			smallint IDENTITY(1,1) NOT NULL PRIMARY KEY,
	sns40_tipo			smallint NULL,
	sns40_id			uniqueidentifier NOT NULL,
	sns40_id_esterno	nvarchar(50) NOT NULL UNIQUE,
	sns40_descr			nvarchar(100) NULL,
	sns40_stato			smallint NOT NULL DEFAULT -1,
	sns40_contatore		decimal(18,4) NULL,
	ris40_cod			smallint NOT NULL REFERENCES risorse_industria_40 (ris40_cod),
	um_cod				smallint NULL
)
GO

CREATE TABLE log_industria_40 (
	log40_cod					int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	log40_token					nvarchar(50) NULL,
	log40_timestamp				datetime NULL,
	log40_id_commessa			nvarchar(36) NULL,
	log40_stato_risorsa			smallint NOT NULL DEFAULT 0,
	log40_stato_sensore			smallint NOT NULL DEFAULT 0,
	log40_stato_registrazione	smallint NOT NULL DEFAULT 0,
	log40_contatore_sensore		decimal(18,4) NULL,
	sns40_cod					smallint NULL REFERENCES sensori_industria_40 (sns40_cod),
	ris40_cod					smallint NULL REFERENCES risorse_industria_40 (ris40_cod)
)
GO
